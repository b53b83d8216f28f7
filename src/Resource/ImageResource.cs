using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.WIC;

namespace MiniShooting.Game.Resource
{
    /// <summary>
    /// 描写したい画像一覧
    /// </summary>
    internal enum ImageResource
    {
        /// <summary>
        /// タイトル
        /// </summary>
        [ImageResourceAttribute("タイトル", 200, 70)]
        Title = 0,

        /// <summary>
        /// 自機
        /// </summary>
        [ImageResourceAttribute("自機", 20, 20)]
        Player = 1,

        /// <summary>
        /// 自機無敵
        /// </summary>
        [ImageResourceAttribute("自機無敵", 20, 20)]
        NoDamagePlayer = 2,

        /// <summary>
        /// 弾
        /// </summary>
        [ImageResourceAttribute("弾", 20, 20)]
        PlayerShot = 3,

        /// <summary>
        /// 敵弾
        /// </summary>
        [ImageResourceAttribute("敵弾", 20, 20)]
        EnemyShot = 4,

        /// <summary>
        /// 敵1
        /// </summary>
        [ImageResourceAttribute("敵1", 20, 20)]
        Enemy1 = 5,

        /// <summary>
        /// 敵2
        /// </summary>
        [ImageResourceAttribute("敵2", 20, 20)]
        Enemy2 = 6,

        /// <summary>
        /// 敵3
        /// </summary>
        [ImageResourceAttribute("敵3", 20, 20)]
        Enemy3 = 7,

        /// <summary>
        /// 敵4
        /// </summary>
        [ImageResourceAttribute("敵4", 20, 20)]
        Enemy4 = 8,

        /// <summary>
        /// 敵5
        /// </summary>
        [ImageResourceAttribute("敵5", 20, 20)]
        Enemy5 = 9
    }
}
