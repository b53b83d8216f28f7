/*
 * Exercises the game end to end through Play, which moves the real pointer and presses buttons
 * over the shown window, steps frames, and then asserts on the singletons PlayerState,
 * StageProgress, GameData and Display and on the static enemy and shot lists. Those objects
 * outlive each test, so most tests first reset them or set the fields they read. Tests that touch
 * save.dat delete it before and after. Coordinates are client positions of menus or of the ship
 * inside the form.
 */
using System.IO;
using SharpDX;
using Xunit;
using MiniShooting.Game.GUI;
using MiniShooting.Game.State;

namespace MiniShooting.Tests
{
	public class GameTests
	{
		/// <summary>
		/// A relative path, so the file is resolved against the current working directory; tests
		/// check and delete it directly to see what the game wrote.
		/// </summary>
		const string saveFile = "save.dat";

		/// <summary>ステージ選択からレベルのメニューを押してステージを始める</summary>
		static void StartLevel(int x, int y)
		{
			// Setting the scene directly skips the title, and Play.Click moves the pointer to (x,
			// y) before pressing, so the press lands on that level's menu.
			Display.Instance.Scene = new StageSelectScene();
			Play.Click(x, y);
		}

		[Fact]
		public void TitleNewGameResetsStatusAndOpensStageSelect()
		{
			// Every value the new-game choice must clear is dirtied first, so an assert fails if
			// any one is left untouched.
			PlayerState.Instance.MaxHp = 20;
			PlayerState.Instance.Power = 5;
			PlayerState.Instance.Gold = 500;
			StageProgress.Instance.Progress[2] = true;
			Display.Instance.Scene = new TitleScene();
			Play.Frame(); // タイトル画像を描く

			Play.Click(220, 190); // はじめから

			Assert.IsType<StageSelectScene>(Play.Scene);
			Assert.Equal(10, PlayerState.Instance.MaxHp);
			Assert.Equal(1, PlayerState.Instance.Power);
			Assert.Equal(0, PlayerState.Instance.Gold);
			Assert.DoesNotContain(true, StageProgress.Instance.Progress);
		}

		[Fact]
		public void TitleContinueLoadsSaveFileOrStaysWithoutOne()
		{
			// With no save file, the continue menu must leave the title scene in place.
			File.Delete(saveFile);
			Display.Instance.Scene = new TitleScene();
			Play.Click(220, 250); // つづきから
			Assert.IsType<TitleScene>(Play.Scene);

			PlayerState.Instance.MaxHp = 12;
			PlayerState.Instance.Power = 3;
			PlayerState.Instance.Gold = 340;
			StageProgress.Instance.Progress[1] = true;
			// Save and then Reset, so the values asserted below can only come back from the file
			// and not from memory.
			GameData.Instance.Save();
			GameData.Instance.Reset();
			Play.Click(220, 250);
			// Deleted before the asserts, so a failing assert still leaves no file for the next
			// test.
			File.Delete(saveFile);

			Assert.IsType<StageSelectScene>(Play.Scene);
			Assert.Equal(12, PlayerState.Instance.MaxHp);
			Assert.Equal(3, PlayerState.Instance.Power);
			Assert.Equal(340, PlayerState.Instance.Gold);
			Assert.True(StageProgress.Instance.Progress[1]);
		}

		[Fact]
		public void StageSelectUpMenusSpend100GoldOnlyWhenItIsThere()
		{
			GameData.Instance.Reset();
			// Exactly 100 gold: the purchase must bring it to 0, which shows the price is 100 and
			// that holding exactly the price is enough.
			PlayerState.Instance.Gold = 100;
			Display.Instance.Scene = new StageSelectScene();

			Play.Click(110, 40); // Hp Up
			Assert.Equal(11, PlayerState.Instance.MaxHp);
			Assert.Equal(0, PlayerState.Instance.Gold);

			// 99 is one short of the price, so Power and Gold must both stay as they were.
			PlayerState.Instance.Gold = 99;
			Play.Click(110, 60); // 力 Up, 金が足りない
			Assert.Equal(1, PlayerState.Instance.Power);
			Assert.Equal(99, PlayerState.Instance.Gold);

			PlayerState.Instance.Gold = 100;
			Play.Click(110, 60);
			Assert.Equal(2, PlayerState.Instance.Power);
			Assert.Equal(0, PlayerState.Instance.Gold);
		}

		[Fact]
		public void StageSelectSaveWritesStatusAndHidesUntilNextPurchase()
		{
			File.Delete(saveFile);
			GameData.Instance.Reset();
			PlayerState.Instance.MaxHp = 15;
			PlayerState.Instance.Power = 4;
			PlayerState.Instance.Gold = 230;
			StageProgress.Instance.Progress[3] = true;
			Display.Instance.Scene = new StageSelectScene();

			Play.Click(410, 20); // 保存
			Assert.True(File.Exists(saveFile));
			File.Delete(saveFile);
			Play.Click(410, 20); // 隠れている
			Assert.False(File.Exists(saveFile));
			Play.Click(110, 40); // Hp Up で再び表示
			Play.Click(410, 20);

			// Expected values: MaxHp 15 + 1 from the purchase = 16, Gold 230 - 100 = 130, and
			// Power unchanged at 4; Load returns true because the file was written.
			GameData.Instance.Reset();
			Assert.True(GameData.Instance.Load());
			File.Delete(saveFile);
			Assert.Equal(16, PlayerState.Instance.MaxHp);
			Assert.Equal(4, PlayerState.Instance.Power);
			Assert.Equal(130, PlayerState.Instance.Gold);
			Assert.True(StageProgress.Instance.Progress[3]);
		}

		[Fact]
		public void LevelMenuOpensThatLevelWithAFreshShip()
		{
			GameData.Instance.Reset();
			// Leftovers from an earlier run are planted so that starting a level must clear each
			// of them.
			PlayerState.Instance.NowHp = 3;
			PlayerState.Instance.IsAutoShot = true;
			PlayerState.Instance.NowPoint = new Point(300, 200);
			EnemyState.List.Add(EnemyState.CreateEnemy1(50, 50));
			PlayerShot.List.Add(new PlayerShot(1));
			EnemyShot.List.Add(new EnemyShot(1, 0, 0));

			StartLevel(180, 200); // レベル 5

			// The menu for level 5 gives Level 4, so Level counts from zero.
			Assert.Equal(4, Assert.IsType<StageScene>(Play.Scene).Level);
			Assert.Equal(10, PlayerState.Instance.NowHp);
			Assert.Equal(new Point(100, 100), PlayerState.Instance.NowPoint);
			Assert.False(PlayerState.Instance.IsAutoShot);
			Assert.Empty(EnemyState.List);
			Assert.Empty(PlayerShot.List);
			Assert.Empty(EnemyShot.List);
		}

		[Fact]
		public void StagePlayShipFollowsPointerAndAutoFireDestroysTheFirstEnemy()
		{
			GameData.Instance.Reset();
			StartLevel(60, 160); // レベル 1

			// The pointer at (30, 140) puts the ship at (20, 130), 10 pixels up and to the left;
			// (600, 400) would give (590, 390) but is held at (480, 280).
			Play.MoveTo(600, 400);
			Assert.Equal(new Point(480, 280), PlayerState.Instance.NowPoint);
			Play.MoveTo(30, 140);
			Assert.Equal(new Point(20, 130), PlayerState.Instance.NowPoint);

			// Button 3 goes to xdotool as the right button. After 140 frames of auto fire, no
			// enemy may remain on y 130, the ship's own row, 10 gold must be paid, and no HP lost.
			Play.Click(30, 140, 3); // 連射に切り替え
			Play.Frame(140);

			Assert.True(PlayerState.Instance.IsAutoShot);
			Assert.DoesNotContain(EnemyState.List, e => e.Y == 130);
			Assert.Equal(10, PlayerState.Instance.Gold);
			Assert.Equal(10, PlayerState.Instance.NowHp);
		}

		[Fact]
		public void StagePlayLeftPressFiresOncePer20FramesAndHitsGiveTime()
		{
			GameData.Instance.Reset();
			StartLevel(60, 160);
			Play.MoveTo(110, 60);

			// Each Click runs two frames, so the second shot is refused inside the 20-frame gap,
			// and after Frame(20) a new one is allowed.
			Play.Click(110, 60);
			Assert.Single(PlayerShot.List);
			Play.Click(110, 60);
			Assert.Single(PlayerShot.List);
			Play.Frame(20);
			Play.Click(110, 60);
			Assert.Equal(2, PlayerShot.List.Count);

			// 止まった敵弾を 2 つ自機に重ねる: 1 つ目だけが当たり、20 フレーム後にもう 1 つ
			EnemyShot.List.Add(new EnemyShot(1, 100, 50) { Move = s => { } });
			EnemyShot.List.Add(new EnemyShot(1, 100, 50) { Move = s => { } });
			// The ship sits at (100, 50) after MoveTo(110, 60). One frame takes one HP and removes
			// one shot; the other may hit only after 20 frames.
			Play.Frame();
			Assert.Equal(9, PlayerState.Instance.NowHp);
			Play.Frame(19);
			Assert.Equal(9, PlayerState.Instance.NowHp);
			Assert.Single(EnemyShot.List);
			Play.Frame();
			Assert.Equal(8, PlayerState.Instance.NowHp);
			Assert.Empty(EnemyShot.List);
		}

		[Fact]
		public void StagePlayEnemiesFireAtTheShipAndEnemy4Bursts()
		{
			GameData.Instance.Reset();
			// Power is raised far above 1 so that the loop below ends as soon as enemy4 is shot
			// down.
			PlayerState.Instance.Power = 999;
			StartLevel(60, 160);
			Play.MoveTo(30, 270);
			var enemy4 = EnemyState.CreateEnemy4(150, 260);
			EnemyState.List.Add(enemy4);

			Play.Click(30, 270);
			// Capped at 60 frames so a miss fails the asserts instead of hanging.
			for(int i = 0; i < 60 && EnemyState.List.Contains(enemy4); i++)
			{
				Play.Frame();
			}
			Assert.Equal(100, PlayerState.Instance.Gold);
			Assert.Equal(8, EnemyShot.List.Count);

			EnemyShot.List.Clear();
			EnemyState.List.Add(EnemyState.CreateEnemy2(480, 100));
			EnemyState.List.Add(EnemyState.CreateEnemy3(480, 100));
			EnemyState.List.Add(EnemyState.CreateEnemy5(480, 100));
			// After 110 frames exactly one shot exists. Forty frames later it has moved left and
			// down toward the ship, and the three enemies have fired 1 + 2 + 3 shots in all.
			Play.Frame(110);
			var shot = Assert.Single(EnemyShot.List);
			float x = shot.X, y = shot.Y;
			Play.Frame(40);
			Assert.True(shot.X < x && shot.Y > y); // 左下の自機へ向かう
			Assert.Equal(1 + 2 + 3, EnemyShot.List.Count);
		}

		[Fact]
		public void GameOverReturnsToStageSelect50FramesLaterKeepingGold()
		{
			GameData.Instance.Reset();
			PlayerState.Instance.Gold = 70;
			StartLevel(60, 160);
			Play.MoveTo(210, 60);
			// The ship is at (200, 50), so enemy5 at (202, 50) overlaps it, and one frame of
			// contact must take all 10 HP.
			EnemyState.List.Add(EnemyState.CreateEnemy5(202, 50));

			Play.Frame();
			Assert.Equal(0, PlayerState.Instance.NowHp);
			// The stage still shows 50 frames after HP reaches 0, and the next frame switches to
			// stage select, keeping the gold.
			Play.Frame(50);
			Assert.IsType<StageScene>(Play.Scene);
			Play.Frame();
			Assert.IsType<StageSelectScene>(Play.Scene);
			Assert.Equal(70, PlayerState.Instance.Gold);
		}

		[Fact]
		public void StageClearReturnsToStageSelectOnceTheLastWaveHasGone()
		{
			GameData.Instance.Reset();
			StartLevel(60, 160);
			Play.MoveTo(0, 0); // 敵の通らない左上

			int frames = 0;
			// Runs at least 480 frames and then until every enemy has left, asserting on each
			// frame that the stage has not ended early.
			while(frames < 480 || EnemyState.List.Count > 0)
			{
				Assert.IsType<StageScene>(Play.Scene);
				Play.Frame();
				frames++;
			}
			int after = 0;
			while(Play.Scene is StageScene && after < 100)
			{
				Play.Frame();
				after++;
			}
			Assert.IsType<StageSelectScene>(Play.Scene);
			// About 50 frames must pass after the last enemy leaves, with a few frames of slack
			// for when the clear is noticed.
			Assert.InRange(after, 50, 53);
			Assert.Equal(10, PlayerState.Instance.NowHp);
		}
	}
}
