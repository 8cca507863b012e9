/// <summary>Kinds of client reports sent with UEC2SCmd.ReportClientInfo.</summary>
public static class ClinetRepoprtType
{
    public const int Charge = 1;
    public const int WelfareActive = 2;
}
