public class UEHomeLandMan
{
}
