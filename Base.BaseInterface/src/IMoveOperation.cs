namespace Base.BaseInterface
{
    /// <summary>
    /// 物体移动接口
    /// </summary>
    public interface IMoveOperation
    {
        /// <summary>
        /// 物体向上移动
        /// </summary>
        /// <returns></returns>
        bool MoveUp();

        /// <summary>
        /// 物体向下移动
        /// </summary>
        /// <returns></returns>
        bool MoveDown();

        /// <summary>
        /// 物体向左移动
        /// </summary>
        /// <returns></returns>
        bool MoveLeft();

        /// <summary>
        /// 物体向右移动
        /// </summary>
        /// <returns></returns>
        bool MoveRight();

        /// <summary>
        /// 判断物体能否向上移动
        /// </summary>
        /// <returns></returns>
        bool MoveUpEnable();

        /// <summary>
        /// 判断物体能否向下移动
        /// </summary>
        /// <returns></returns>
        bool MoveDownEnable();

        /// <summary>
        /// 判断物体能否向左移动
        /// </summary>
        /// <returns></returns>
        bool MoveLeftEnable();

        /// <summary>
        /// 判断物体能否向右移动
        /// </summary>
        /// <returns></returns>
        bool MoveRightEnable();
    }
}
