/// <summary>Callback of a QTE button: the button pressed.</summary>
public delegate void DelegateWithOneQTEBtn(DlgQTEBtn btn);
