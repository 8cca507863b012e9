namespace BelraVex
{
    /// <summary>
    /// Owner of resource pool maps: makes the entry each pooled object is kept in.
    /// </summary>
    public class UEPool
    {
        public virtual UEPoolResInfo CreateInfo(object res)
        {
            return new UEPoolResInfo(res);
        }
    }
}
