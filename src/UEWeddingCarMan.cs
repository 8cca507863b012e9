public class UEWeddingCarMan
{
}
