/*
 * Title screen with a logo and two entries, new game and continue. On each mouse event it first
 * tests a left-button StartPress against the hover flags, then refreshes those flags from the
 * cursor. A click therefore acts on the hover state from the previous event. New game resets
 * GameData before opening stage selection. Continue opens stage selection only when loading
 * succeeds.
 */
using System;

using SharpDX;

namespace MiniShooting.Game.GUI
{
    internal sealed class TitleScene : Scene
    {
        private TextMenu newGame;
        private TextMenu loadGame;

        /// <summary>
        /// シーンの生成
        /// </summary>
        public TitleScene()
        {
            // Both hit boxes are at x 200, at y 180 and y 240, so they never overlap.
            newGame = new TextMenu("はじめから", 200, 180);
            loadGame = new TextMenu("つづきから", 200, 240);
        }

        /// <summary>
        /// イベント
        /// </summary>
        public override void OnEvent(MouseEvent mouseEvent)
        {
            // マウスが」押されたタイミングか
            if (UseMouseButton.Left.GetAtt().NowState == UseMouseState.StartPress)
            {
                // IsSelect still holds the value from the previous event here, since ViewUpdata
                // runs below.
                if (newGame.IsSelect)
                {
                    NewGameSelect();
                }

                if (loadGame.IsSelect)
                {
                    LoadGameSelect();
                }
            }
            newGame.ViewUpdata(mouseEvent.CursorPoint);
            loadGame.ViewUpdata(mouseEvent.CursorPoint);
        }

        private void NewGameSelect()
        {
            MiniShooting.Game.State.GameData.Instance.Reset();
            base.Display.Scene = new StageSelectScene();
        }

        private void LoadGameSelect()
        {
            // When Load returns false the title screen stays active and nothing changes.
            if (MiniShooting.Game.State.GameData.Instance.Load())
            {
                Display.Scene = new StageSelectScene();
            }
        }

        /// <summary>
        /// 描画処理
        /// </summary>
        public override void OnRender(DisplayRenderer dr)
        {
            // The title image is drawn at (140, 20) at the size from its attribute; direction 0
            // means no mirroring.
            dr.DrawImage(Resource.ImageResource.Title, 140, 20, 0);
            newGame.Render(dr);
            loadGame.Render(dr);
        }

        private sealed class TextMenu
        {
            public Boolean IsSelect { get; private set; }
            public readonly String Text;
            public readonly Int32 X;
            public readonly Int32 Y;

            private readonly Rectangle rect;

            public TextMenu(String text, Int32 x, Int32 y)
            {
                Text = text;
                X = x;
                Y = y;
                // The hit box is a fixed 150 by 20, whatever the text length.
                rect = new Rectangle(x, y, 150, 20);
            }

            public void ViewUpdata(Point cursor)
            {
                IsSelect = rect.Contains(cursor.X, cursor.Y);
            }

            public void Render(DisplayRenderer dr)
            {
                if (IsSelect)
                {
                    dr.DrawSmallText(Text, new Color(0xFF00FFFF), X, Y);
                }
                else
                {
                    dr.DrawSmallText(Text, new Color(0xFF00FF00), X, Y);
                }
            }
        }
    }
}
