public class UEIvtrCommonMaterial
{
}
