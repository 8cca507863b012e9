/*
 * Declares a panel type with no members of its own, so all its behaviour comes from DlgPanel.
 */
using GameClient;

public class DlgChangeProfessionHelp : DlgPanel
{ 
}
