public class UEBloodArenaMan
{
}
