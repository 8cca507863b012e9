/// <summary>
/// Called once a UI effect has been created under its bind transform.
/// </summary>
public delegate void DelegateAddEffect(UIEffect effect);
