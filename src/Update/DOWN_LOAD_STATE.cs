/*
 * Download states; NONE is 0 and the rest count up from it.
 */
namespace Update
{
    public enum DOWN_LOAD_STATE
    {
        NONE = 0,
        LOADING,
        SUCCED,
        ERROR,
    }
}
