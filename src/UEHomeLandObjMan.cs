public class UEHomeLandObjMan
{
}
