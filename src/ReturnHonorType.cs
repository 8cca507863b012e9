/// <summary>Kind of a return-honor row.</summary>
public enum ReturnHonorType
{
    WeekView = 1,
}
