public class UEIvtrEnhanceMaterial
{
}
