namespace MiniShooting.Game.GUI
{
    /// <summary>
    /// このクラスが利用するマウスのボタン
    /// </summary>
    internal enum UseMouseButton
    {
        /// <summary>
        /// 左
        /// </summary>
        [UseMouseButtonAttribute(0)]
        Left = 0,

        /// <summary>
        /// 右
        /// </summary>
        [UseMouseButtonAttribute(1)]
        Right = 1
    }

    /// <summary>
    /// マウスの状態
    /// </summary>
    internal enum UseMouseState
    {
        /// <summary>
        /// 押していない
        /// </summary>
        [UseMouseStateAttribute(false, UseMouseState.StartPress)]
        NotPress = 0,

        /// <summary>
        /// 押した瞬間
        /// </summary>
        [UseMouseStateAttribute(true, UseMouseState.Pressing)]
        StartPress = 1,

        /// <summary>
        /// 押している最中
        /// </summary>
        [UseMouseStateAttribute(true, UseMouseState.Pressing)]
        Pressing = 2
    }


}
