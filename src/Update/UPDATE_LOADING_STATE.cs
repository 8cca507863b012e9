/*
 * Update loading states; NONE, at zero, is the only value.
 */
namespace Update
{
    public enum UPDATE_LOADING_STATE
    {
        NONE = 0,
    }
}
