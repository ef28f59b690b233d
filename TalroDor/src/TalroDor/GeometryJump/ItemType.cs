namespace TalroDor.GeometryJump
{
    /// <summary>
    /// 效果类型
    /// </summary>
    public enum ItemType 
    {
        /// <summary>
        /// LIFE is 0, so it is what default(ItemType) gives.
        /// </summary>
        LIFE = 0,
        DIAMOND = 1,
    }



}
