/*
 * Stage selection screen: a status panel, two shop entries that each cost 100 gold, a save entry
 * and five level buttons. Every mouse event refreshes each menu's hover state from the cursor. A
 * left-button StartPress on a hovered entry then runs that entry's action. Purchases and saving go
 * through the PlayerState and GameData singletons. Picking a level resets the player, clears the
 * shared enemy and shot lists, and replaces Display.Scene with a StageScene. OnRender draws the
 * status, then the text menus, then the levels.
 */
using System;
using System.Collections.Generic;
using SharpDX;
using SharpDX.DirectInput;

using MiniShooting.Game.State;

namespace MiniShooting.Game.GUI
{
    /// <summary>
    /// ステージ選択画面
    /// </summary>
    internal sealed class StageSelectScene : Scene
    {
        private StateView stateView;
        private List<TextMenu> textMenu = new List<TextMenu>();
        private List<LevelMenu> levelMenu = new List<LevelMenu>();

        /// <summary>
        /// ステージ選択のシーン生成
        /// </summary>
        public StageSelectScene()
        {
            stateView = new StateView();
            textMenu.Add(CreateHpUpMenu());
            textMenu.Add(CreatePowerUpMenu());
            // The save entry is the only one that ever hides itself; both purchase actions make
            // every entry in this list visible again.
            textMenu.Add(CreateSaveMenu());

            CreateLevelMenus();
        }

        private void CreateLevelMenus()
        {
            // Levels 0 to 2 form the first row at y 150, at x 50, 170 and 290, each 120 apart.
            for (int i = 0; i < 3; i++)
            {
                levelMenu.Add(new LevelMenu(i, 50 + i * 120, 150));
            }
            // Levels 3 and 4 start a second row at y 190, at x 50 and 170; i - 3 restarts the
            // column count.
            for (int i = 3; i < 5; i++)
            {
                levelMenu.Add(new LevelMenu(i, 50 + (i - 3) * 120, 190));
            }
        }

        private TextMenu CreateHpUpMenu()
        {
            // Placed at y 30, beside the "Hp" line of the status panel. Its 7 characters give a
            // hit box 119 wide.
            return new TextMenu("Up 100金", 100, 30,LeftClickHpUpMenu);
        }

        private void LeftClickHpUpMenu(TextMenu target)
        {
            // With too little gold nothing happens. With 250 gold a click leaves 150 gold and
            // MaxHp one higher.
            if (PlayerState.Instance.Gold >= 100)
            {
                PlayerState.Instance.MaxHp += 1;
                PlayerState.Instance.Gold -= 100;
                // Re-shows the save entry after a purchase, so the changed state can be saved
                // again.
                foreach (TextMenu item in textMenu)
                {
                    item.IsVisible = true;
                }
            }
        }

        private TextMenu CreatePowerUpMenu()
        {
            return new TextMenu("Up 100金", 100, 50, LeftClickPowerUpMenu);
        }

        private void LeftClickPowerUpMenu(TextMenu target)
        {
            if (PlayerState.Instance.Gold >= 100)
            {
                // Same rule as the Hp purchase: it costs 100 gold and works only when the player
                // has at least that much.
                PlayerState.Instance.Power += 1;
                PlayerState.Instance.Gold -= 100;
                foreach (TextMenu item in textMenu)
                {
                    item.IsVisible = true;
                }
            }
        }

        private TextMenu CreateSaveMenu()
        {
            return new TextMenu("保存", 400, 10, LeftClickSaveMenu);
        }

        private void LeftClickSaveMenu(TextMenu target)
        {
            // Hides itself before saving, so it cannot be clicked again until a purchase shows it
            // once more.
            target.IsVisible = false;
            GameData.Instance.Save();
        }

        private sealed class StateView
        {
            public void Render(DisplayRenderer dr)
            {
                // Labels stack at x 10, 20 pixels apart from y 10 to 70, read live from
                // PlayerState on every frame.
                dr.DrawSmallText("ステータス", new Color(0xFF00FF00), 10, 10);
                dr.DrawSmallText("Hp " + PlayerState.Instance.MaxHp, new Color(0xFF00FF00), 10, 30);
                dr.DrawSmallText("力 " + PlayerState.Instance.Power, new Color(0xFF00FF00), 10, 50);
                dr.DrawSmallText("金 " + PlayerState.Instance.Gold, new Color(0xFF00FF00), 10, 70);
            }
        }

        private sealed class TextMenu
        {
            public Boolean IsSelect { get; private set; }
            /// <summary>
            /// A hidden menu still gets hover updates, but it is neither drawn nor clickable.
            /// </summary>
            public Boolean IsVisible;
            public readonly String Text;
            public readonly Rectangle Rect;


            public readonly Action<TextMenu> SelectAct;

            public TextMenu(String text, Int32 x, Int32 y, Action<TextMenu> selectAct)
            {
                SelectAct = selectAct;
                IsVisible = true;
                Text = text;
                // The hit box is 17 pixels per character and 20 high; for example, "保存" gives 34
                // by 20.
                Rect = new Rectangle(x, y, text.Length * 17, 20);
            }

            public void Updata(Point cursor)
            {
                // Set anew on each mouse event, so hover follows the current cursor position.
                IsSelect = Rect.Contains(cursor.X, cursor.Y);
            }

            public void Render(DisplayRenderer dr)
            {
                if (IsVisible)
                {
                    if (!IsSelect)
                    {
                        dr.DrawSmallText(Text, new Color(0xFF00FF00), Rect.X, Rect.Y);
                    }
                    else
                    {
                        dr.DrawSmallText(Text, new Color(0xFF00FFFF), Rect.X, Rect.Y);
                    }
                }
            }
        }

        private sealed class LevelMenu
        {
            public Boolean IsSelect { get; private set; }
            public readonly Int32 Number;
            public readonly Rectangle Rect;
            public readonly String Text;

            public LevelMenu(Int32 number, Int32 x, Int32 y)
            {
                // Shows Number plus one, so level 0 is labelled "レベル 1".
                Text = "レベル " + (number + 1);
                Number = number;
                // Fixed 80 by 20 boxes; with the 120 spacing they never overlap, so a click
                // matches at most one level.
                Rect = new Rectangle(x, y, 80, 20);
            }

            public void Updata(Point cursor)
            {
                IsSelect = Rect.Contains(cursor.X, cursor.Y);
            }

            public void Render(DisplayRenderer dr)
            {
                if (!IsSelect)
                {
                    dr.DrawSmallText(Text, new Color(0xFF00FF00), Rect.X, Rect.Y);
                }
                else
                {
                    dr.DrawSmallText(Text, new Color(0xFF00FFFF), Rect.X, Rect.Y);
                }
            }
        }

        /// <summary>
        /// マウスイベントの処理
        /// </summary>
        /// <param name="mouseEvent">マウスイベント</param>
        public override void OnEvent(MouseEvent mouseEvent)
        {
            // Each menu is updated before its check, so a click acts on the position under the
            // cursor right now.
            foreach (TextMenu item in textMenu)
            {
                item.Updata(mouseEvent.CursorPoint);
                // The IsVisible test keeps a hidden save entry from saving again.
                if (item.IsVisible && item.IsSelect && UseMouseButton.Left.GetAtt().NowState == UseMouseState.StartPress)
                {
                    item.SelectAct.Invoke(item);
                }
            }

            foreach (LevelMenu item in levelMenu)
            {
                item.Updata(mouseEvent.CursorPoint);
                // Level menus have no visibility flag, so they are always clickable.
                if (UseMouseButton.Left.GetAtt().NowState == UseMouseState.StartPress && item.IsSelect)
                {
                    GoStageScene(item.Number);
                }
            }

        }

        private void GoStageScene(Int32 level)
        {
            // Player state is reset and all shared lists are emptied before the new scene is
            // built, so the stage starts with no leftover enemies or shots.
            PlayerState.Instance.ResetStagePlayBefore();
            EnemyState.List.Clear();
            PlayerShot.List.Clear();
            EnemyShot.List.Clear();
            // Swaps the active scene while OnEvent is still looping over the level list; the list
            // itself is not changed.
            Display.Scene = new StageScene(level);
        }

        /// <summary>
        /// 描画ループ
        /// </summary>
        public override void OnRender(DisplayRenderer dr)
        {
            // Drawn first, so the menus drawn after it appear on top.
            stateView.Render(dr);

            foreach (TextMenu item in textMenu)
            {
                item.Render(dr);
            }

            foreach (LevelMenu item in levelMenu)
            {
                item.Render(dr);
            }
        }
    }
}
