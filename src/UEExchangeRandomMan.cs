/// <summary>The random shop: the last goods list the server sent (RANDOM_STORE_DATA).</summary>
public class UEExchangeRandomMan
{
    public UEGSS2CRandomStoreData StoreData { get; private set; }

    public bool Init()
    {
        return true;
    }

    public void Tick(uint delTime)
    {
    }

    public void On_GSCmd_RANDOM_STORE_DATA(UEGSS2CRandomStoreData data)
    {
        StoreData = data;
        DlgExchangeRandom dlg = UEGlobal.GetUIMan().GetDialog<DlgExchangeRandom>();
        if (dlg != null)
        {
            dlg.Refresh(true);
        }
    }
}
