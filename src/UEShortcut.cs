/// <summary>
/// Base shortcut whose virtual Tick does nothing and whose Execute and ExecuteRelease return true,
/// for overriding.
/// </summary>
public class UEShortcut
{
    public UEShortcut()
    {

    }
        
    public virtual void Tick() 
    {
            
    }
    
    public virtual bool Execute(bool showHint = false, bool byHost = true)
    {
        return true;
    }

    public virtual bool ExecuteRelease()
    {
        return true;
    }
}
