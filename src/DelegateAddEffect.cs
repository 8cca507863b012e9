/// <summary>
/// Called once a UI effect has been created under its bind point.
/// </summary>
public delegate void DelegateAddEffect(UIEffect effect);
