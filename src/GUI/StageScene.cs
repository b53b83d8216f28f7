/*
 * Runs one stage of the shooter. Each OnEvent call, while the player has HP left and the stage is
 * not cleared, ActUpdata advances everything in a fixed order: player position, player shots,
 * timed enemy spawns, enemy movement with contact damage, then enemy shots. All game objects live
 * in the static lists EnemyState.List, EnemyShot.List and PlayerShot.List and in the
 * PlayerState.Instance singleton, which these methods read and change in place. The stage is
 * cleared once the spawn schedule for Level has passed its last entry and both enemy lists are
 * empty. After a clear, or once HP reaches zero, OnEvent counts 50 more calls and then swaps the
 * display to a StageSelectScene, while OnRender keeps drawing whatever the lists hold.
 */
using System;
using System.Collections.Generic;

using MiniShooting.Game.State;

namespace MiniShooting.Game.GUI
{
    /// <summary>
    /// ステージの実行中を示すシーンです。
    /// </summary>
    internal sealed class StageScene : Scene
    {
        /// <summary>
        /// このシーンのステージを取得します。
        /// </summary>
        public readonly int Level;
        /// <summary>
        /// 経過時間[frame]を取得します。
        /// </summary>
        private int time = 0;

        /// <summary>
        /// Counts OnEvent calls made after HP has fallen to zero or below. Because the test is a
        /// post-increment compared with 50, values 0 through 49 fail and the scene switches on the
        /// 51st such call.
        /// </summary>
        private int gameOverTime = 0;

        /// <summary>
        /// Set only by CheckStageClear and never reset in this class. Once true, OnEvent no longer
        /// calls ActUpdata and only advances stageClearTime.
        /// </summary>
        private bool isStageClear = false;

        /// <summary>
        /// Post-clear counter that works like gameOverTime: the scene switches on the 51st OnEvent
        /// call after the clear.
        /// </summary>
        private int stageClearTime = 0;

        /// <summary>
        /// Level picks the spawn schedule in AddEnemyTime: 0 to 4 map to AddEnemyTimeLevel1 to
        /// AddEnemyTimeLevel5. Any other value spawns nothing and never reaches CheckStageClear, so
        /// such a stage can only end through HP loss.
        /// </summary>
        public StageScene(int level)
        {
            this.Level = level;
        }

        /// <summary>
        /// Per-call entry point. The clear flag is tested before HP, so after a clear only the
        /// countdown runs. While HP is zero or below, nothing moves or spawns, so objects stay
        /// frozen until the scene changes.
        /// </summary>
        public override void OnEvent(MouseEvent mouseEvent)
        {
            //ゲームオーバーでなく、ステージクリアまだの時
            if (isStageClear == false)
            {
                // HP is read before any update, so the call in which damage brings HP to zero
                // still finishes its whole ActUpdata pass. The game-over countdown starts on the
                // following call.
                if (PlayerState.Instance.NowHp > 0)
                {
                    //アクションを更新
                    this.ActUpdata(mouseEvent);
                }
                else
                {
                    // gameOverTime is compared before it is incremented: 0 == 50 is false on the
                    // first call, and 50 == 50 is true on the 51st.
                    if (gameOverTime++ == 50)
                    {
                        //タイトル画面に移動
                        this.Display.Scene = new StageSelectScene();
                        // Returning right after replacing Display.Scene keeps this scene from
                        // doing any more work in the call that hands control over.
                        return;
                    }
                }
            }
            else
            {
                // Same post-increment countdown as the game-over branch, but it runs only after
                // isStageClear has been set.
                if (stageClearTime++ == 50)
                {
                    //タイトル画面に移動
                    this.Display.Scene = new StageSelectScene();
                    return;
                }
            }
        }

        /// <summary>
        /// 次のフレームでのアクションを更新します。
        /// </summary>
        private void ActUpdata(MouseEvent mouseEvent)
        {
            // Invulnerability counter. Contact and shot damage apply only when it is exactly 0,
            // and each hit sets it to 20, so after a hit it takes 20 of these decrements before
            // damage can land again. The steps below run in order: the player moves first so new
            // shots start from the current position, player shots hit enemies before new enemies
            // are added, and enemy shots move last.
            PlayerState.Instance.NoDamageDelay--;

            //プレイヤーの基準座標[px]
            this.UpdataPlayerPoint(mouseEvent);

            //プレイヤーの弾を生成
            this.AddPlayerShot();
            //プレイヤーが撃った弾の動きを更新
            this.ActionPlayerShot();

            //敵を作る
            this.AddEnemyTime();
            //敵を動かす
            this.ActionEnemyTime();
            //敵が撃った弾の動きを更新
            this.ActionEnemyShotAll();
        }

        /// <summary>
        /// time only advances while ActUpdata runs, so it pauses after game over or clear. The
        /// increment comes before the schedule check, so an entry at time == 10 fires on the 10th
        /// call, not the 11th.
        /// </summary>
        private void AddEnemyTime()
        {
            time++;
            // Plain dispatch on Level. Each schedule method compares time against exact frame
            // values, so every spawn group fires exactly once.
            if (this.Level == 0) AddEnemyTimeLevel1();
            else if (this.Level == 1) AddEnemyTimeLevel2();
            else if (this.Level == 2) AddEnemyTimeLevel3();
            else if (this.Level == 3) AddEnemyTimeLevel4();
            else if (this.Level == 4) AddEnemyTimeLevel5();
        }

        /// <summary>
        /// ステージ1の敵を作ります。
        /// </summary>
        private void AddEnemyTimeLevel1()
        {
            // Every enemy enters at x = 500 and y is the only varying coordinate. Because the
            // branches are an else-if chain, each frame matches at most one spawn group.
            if (time == 10)
            {
                // Each CreateEnemyN call builds one enemy whose Type later routes it to the
                // matching ActionEnemyN in ActionEnemyTime.
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 130));
            }
            else if (time == 80)
            {
                // A pair placed symmetrically 50 px above and below the single enemy spawned at
                // time 10 (y = 130).
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 80));
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 180));
            }
            else if (time == 150)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 30));
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 230));
            }
            else if (time == 240)
            {
                // Three enemies in one column at y = 30, 80 and 130, spaced 50 px apart.
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 30));
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 80));
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 130));
            }
            else if (time == 340)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 180));
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 230));
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 280));
            }
            else if (time == 380)
            {
                // From time 380 to 480, one enemy arrives every 20 frames at y = 100, 110, 120,
                // 120, 110, 100.
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 100));
            }
            else if (time == 400)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 110));
            }
            else if (time == 420)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 120));
            }
            else if (time == 440)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 120));
            }
            else if (time == 460)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 110));
            }
            else if (time == 480)
            {
                // Last spawn of this stage. time == 480 is handled here, so the ">= 480" branch
                // below is first reached at time 481.
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 100));
            }
            else if (time >= 480) this.CheckStageClear();
        }

        /// <summary>
        /// ステージ2の敵を作ります。
        /// </summary>
        private void AddEnemyTimeLevel2()
        {
            // Stage 2 mixes Enemy1, which only moves, with Enemy2, which fires aimed shots. The
            // last spawn is at time 450 and clear checks start at 451.
            if (time == 10)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 130));
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 220));
            }
            else if (time == 50)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 10));
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 250));
                EnemyState.List.Add(EnemyState.CreateEnemy2(500, 80));
            }
            else if (time == 80)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy2(500, 100));
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 120));
                EnemyState.List.Add(EnemyState.CreateEnemy2(500, 140));
            }
            else if (time == 150)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy2(500, 60));
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 80));
                EnemyState.List.Add(EnemyState.CreateEnemy2(500, 100));
            }
            else if (time == 250)
            {
                // Enemy2 units at y = 160, 200 and 240, arriving 10 frames apart, form a diagonal
                // line.
                EnemyState.List.Add(EnemyState.CreateEnemy2(500, 160));
            }
            else if (time == 260)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy2(500, 200));
            }
            else if (time == 270)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy2(500, 240));
            }
            else if (time == 350)
            {
                // Two four-enemy columns 50 frames apart: y 50 to 170, then 110 to 230, each
                // spaced 40 px.
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 50));
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 90));
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 130));
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 170));
            }
            else if (time == 400)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 110));
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 150));
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 190));
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 230));
            }
            else if (time == 450)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy2(500, 50));
                EnemyState.List.Add(EnemyState.CreateEnemy2(500, 70));
                EnemyState.List.Add(EnemyState.CreateEnemy2(500, 110));
            }
            else if (time > 450) this.CheckStageClear();
        }

        /// <summary>
        /// ステージ3の敵を作ります。
        /// </summary>
        private void AddEnemyTimeLevel3()
        {
            // Stage 3 adds Enemy3, which fires a two-shot spread. The pairs from time 100 to 130
            // close in from the top and bottom edges by 20 px each step.
            if (time == 10)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 10));
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 270));
            }
            else if (time == 100)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 30));
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 250));
            }
            else if (time == 110)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 50));
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 230));
            }
            else if (time == 120)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 70));
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 210));
            }
            else if (time == 130)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 90));
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 190));
            }
            else if (time == 150)
            {
                // Enemy2 at time 150 (y = 130) is followed by single Enemy1 units at 170, 190 and
                // 200 that step upward.
                EnemyState.List.Add(EnemyState.CreateEnemy2(500, 130));
            }
            else if (time == 170)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 130));
            }
            else if (time == 190)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 110));
            }
            else if (time == 200)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 90));
            }
            else if (time == 250)
            {
                // Each pair places an Enemy2 with an Enemy3 20 px below it, and the pairs shift by
                // 100 px every 30 frames, for example y = 20/40, then 120/140, then 220/240.
                EnemyState.List.Add(EnemyState.CreateEnemy2(500, 20));
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 40));
            }
            else if (time == 280)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy2(500, 120));
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 140));
            }
            else if (time == 310)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy2(500, 220));
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 240));
            }
            else if (time == 330)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy2(500, 70));
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 90));
            }
            else if (time == 350)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy2(500, 170));
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 190));
            }
            else if (time == 370)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy2(500, 270));
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 290));
            }
            else if (time == 400)
            {
                // Final wave of this stage: the same Enemy1/2/3 triple near the top and again near
                // the bottom. Clear checks start at time 401.
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 20));
                EnemyState.List.Add(EnemyState.CreateEnemy2(500, 40));
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 60));
                EnemyState.List.Add(EnemyState.CreateEnemy1(500, 230));
                EnemyState.List.Add(EnemyState.CreateEnemy2(500, 250));
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 270));
            }
            else if (time > 400) this.CheckStageClear();
        }

        /// <summary>
        /// ステージ4の敵を作ります。
        /// </summary>
        private void AddEnemyTimeLevel4()
        {
            if (time == 10)
            {
                // Stage 4 centres on Enemy4, which moves 1 px per frame and bursts into eight
                // shots when a player shot destroys it.
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 10));
            }
            else if (time == 50)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 30));
            }
            else if (time == 90)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 50));
            }
            else if (time == 150)
            {
                // Three Enemy4 units near the bottom edge, listed from y = 270 upward.
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 270));
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 250));
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 230));
            }
                else if (time == 200)
                {
                    // Four Enemy4 units spaced 30 px apart (y 30 to 120), followed 50 frames later
                    // by four more at y 180 to 270.
                    EnemyState.List.Add(EnemyState.CreateEnemy4(500, 30));
                    EnemyState.List.Add(EnemyState.CreateEnemy4(500, 60));
                    EnemyState.List.Add(EnemyState.CreateEnemy4(500, 90));
                    EnemyState.List.Add(EnemyState.CreateEnemy4(500, 120));
                }
                else if (time == 250)
                {
                    EnemyState.List.Add(EnemyState.CreateEnemy4(500, 180));
                    EnemyState.List.Add(EnemyState.CreateEnemy4(500, 210));
                    EnemyState.List.Add(EnemyState.CreateEnemy4(500, 240));
                    EnemyState.List.Add(EnemyState.CreateEnemy4(500, 270));
                }
                else if (time == 350)
                {
                    // Enemy3 and Enemy2 appear together here, so aimed single shots and spreads
                    // overlap.
                    EnemyState.List.Add(EnemyState.CreateEnemy3(500, 20));
                    EnemyState.List.Add(EnemyState.CreateEnemy2(500, 260));
                }
                else if (time == 390)
                {
                    EnemyState.List.Add(EnemyState.CreateEnemy3(500, 50));
                    EnemyState.List.Add(EnemyState.CreateEnemy2(500, 100));
                    EnemyState.List.Add(EnemyState.CreateEnemy4(500, 200));
                }
                else if (time == 400)
                {
                    EnemyState.List.Add(EnemyState.CreateEnemy4(500, 30));
                }
                else if (time == 410)
                {
                    EnemyState.List.Add(EnemyState.CreateEnemy4(500, 140));
                }
                else if (time == 450)
                {
                    // Mixed triple of Enemy3, Enemy2 and Enemy4. The next group at time 500 is the
                    // last, and clear checks start at 501.
                    EnemyState.List.Add(EnemyState.CreateEnemy3(500, 80));
                    EnemyState.List.Add(EnemyState.CreateEnemy2(500, 240));
                    EnemyState.List.Add(EnemyState.CreateEnemy4(500, 100));
                }
                else if (time == 500)
                {
                    // Last spawn group of stage 4, so no more enemies arrive after time 500.
                    EnemyState.List.Add(EnemyState.CreateEnemy3(500, 60));
                    EnemyState.List.Add(EnemyState.CreateEnemy2(500, 40));
                    EnemyState.List.Add(EnemyState.CreateEnemy4(500, 2200));
                }
                else if (time > 500) this.CheckStageClear();
        }

        /// <summary>
        /// ステージ5の敵を作ります。
        /// </summary>
        private void AddEnemyTimeLevel5()
        {
            // Stage 5 is the longest schedule. It opens with one enemy of each type 20 frames
            // apart, then brings in Enemy5, which fires a three-shot spread.
            if (time == 10)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy2(500, 10));
            }
            else if (time == 30)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 30));
            }
            else if (time == 50)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 50));
            }
            else if (time == 70)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 50));
            }
            else if (time == 100)
            {
                // Waves of Enemy5 spaced 30 px apart, growing from three units at time 100 to four
                // at time 150 and four plus an Enemy4 at time 200.
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 100));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 130));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 160));
            }
            else if (time == 150)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 150));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 180));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 210));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 240));
            }

            else if (time == 200)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 110));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 140));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 170));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 200));
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 230));
            }
            else if (time == 350)
            {
                // Eight-enemy wave: each type appears as a pair 20 px apart, with the pairs spread
                // down the screen by type.
                EnemyState.List.Add(EnemyState.CreateEnemy2(500, 20));
                EnemyState.List.Add(EnemyState.CreateEnemy2(500, 40));
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 90));
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 110));
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 170));
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 190));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 240));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 260));
            }
            else if (time == 500)
            {
                // The same eight-enemy layout fires again at time 750 with the same types and
                // positions.
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 20));
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 40));
                EnemyState.List.Add(EnemyState.CreateEnemy2(500, 90));
                EnemyState.List.Add(EnemyState.CreateEnemy2(500, 110));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 170));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 190));
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 240));
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 260));
            }

            else if (time == 750)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 20));
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 40));
                EnemyState.List.Add(EnemyState.CreateEnemy2(500, 90));
                EnemyState.List.Add(EnemyState.CreateEnemy2(500, 110));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 170));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 190));
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 240));
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 260));
            }

            else if (time == 800)
            {
                // From time 800 to 900, one Enemy4/Enemy5 pair arrives every 20 frames and moves
                // gradually down the screen.
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 130));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 160));
            }
            else if (time == 820)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 150));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 170));
            }
            else if (time == 840)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 170));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 190));
            }
            else if (time == 860)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 190));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 210));
            }
            else if (time == 880)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 220));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 230));
            }
            else if (time == 900)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 240));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 260));
            }
            else if (time == 1000)
            {
                // Columns of four Enemy3 at the top (time 1000) and in the middle (time 1100)
                // alternate with Enemy4+Enemy5 groups at 1050 and 1150.
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 20));
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 40));
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 60));
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 80));
            }
            else if (time == 1050)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 220));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 240));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 260));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 280));
            }
            else if (time == 1100)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 120));
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 140));
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 160));
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 180));
            }
            else if (time == 1150)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 20));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 40));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 60));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 80));
            }
            else if (time == 1200)
            {
                // From time 1200 to 1850, one Enemy5 arrives every 50 frames at scattered heights.
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 50));
            }
            else if (time == 1250)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 100));
            }
            else if (time == 1300)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 150));
            }
            else if (time == 1350)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 200));
            }
            else if (time == 1400)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 250));
            }
            else if (time == 1450)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 10));
            }
            else if (time == 1500)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 270));
            }
            else if (time == 1550)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 80));
            }
            else if (time == 1600)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 2));
            }
            else if (time == 1650)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 279));
            }
            else if (time == 1700)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 220));
            }
            else if (time == 1750)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 60));
            }
            else if (time == 1800)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 11));
            }
            else if (time == 1850)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 32));
            }
            else if (time == 1900)
            {
                // Closing sequence: three Enemy3 near the bottom, then six Enemy4 in two groups of
                // three, then five Enemy5.
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 220));
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 240));
                EnemyState.List.Add(EnemyState.CreateEnemy3(500, 260));
            }
            else if (time == 1950)
            {
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 20));
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 40));
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 60));
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 120));
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 140));
                EnemyState.List.Add(EnemyState.CreateEnemy4(500, 160));
            }
            else if (time == 2000)
            {
                // Final spawn of the stage. Clear checks start at time 2001.
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 90));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 110));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 130));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 150));
                EnemyState.List.Add(EnemyState.CreateEnemy5(500, 170));
            }
            else if (time > 2000) this.CheckStageClear();
        }

        /// <summary>
        /// ステージクリアフラグを挙げます。
        /// </summary>
        /// <remarks>
        /// 最終の時間を超えた敵がいなければステージクリアしたことにしています。
        /// </remarks>
        private void CheckStageClear()
        {
            // Both lists must be empty, so a single enemy shot still in flight holds back the
            // clear even after every enemy is gone. The method is called on every frame past the
            // last spawn until this becomes true.
            if (EnemyState.List.Count == 0 && EnemyShot.List.Count == 0)
            {
                isStageClear = true;
            }
        }

        /// <summary>
        /// 敵のアクションを更新します。
        /// </summary>
        private void ActionEnemyTime()
        {
            // Iterates by index because the ActionEnemyN methods may remove the current enemy from
            // EnemyState.List while the loop runs.
            for (int i = 0; i < EnemyState.List.Count; i++)
            {
                var enemy = EnemyState.List[i];
                // Dispatch on Type. An enemy whose Type matches none of the five values neither
                // moves nor is removed here, but it can still damage the player below.
                if (enemy.Type == EnemyState.EnemyType.Enemy1)
                {
                    ActionEnemy1(enemy);
                }
                else if (enemy.Type == EnemyState.EnemyType.Enemy2)
                {
                    ActionEnemy2(enemy);
                }
                else if (enemy.Type == EnemyState.EnemyType.Enemy3)
                {
                    ActionEnemy3(enemy);
                }
                else if (enemy.Type == EnemyState.EnemyType.Enemy4)
                {
                    ActionEnemy4(enemy);
                }
                else if (enemy.Type == EnemyState.EnemyType.Enemy5)
                {
                    ActionEnemy5(enemy);
                }

                // Contact damage is tested after the enemy has moved this frame. It subtracts
                // enemy.Power from HP and starts the 20-decrement invulnerability window shared
                // with shot hits.
                if (enemy.Rect.Intersects(PlayerState.Instance.Rect)&& PlayerState.Instance.NoDamageDelay ==0)
                {
                    PlayerState.Instance.NowHp -= enemy.Power;
                    PlayerState.Instance.NoDamageDelay = 20;
                }
            }
        }

        private void ActionEnemy1(EnemyState enemy)
        {
            // 2 px left per call. An enemy spawned at x = 500 reaches 500 - 2 * 256 = -12 on its
            // 256th call and is removed then, since -12 < -10.
            enemy.X -= 2;
            if (enemy.X < -10)
            {
                // Leaving past x = -10 is how unkilled enemies leave EnemyState.List, and that
                // list must empty for CheckStageClear to pass.
                EnemyState.List.Remove(enemy);
            }
        }

        private void ActionEnemy2(EnemyState enemy)
        {
            // Time counts this enemy's own calls and is reset after each volley, so Enemy2 fires
            // once every 110 calls. If Time starts at 0, the first shot leaves 110 calls after
            // spawn, at x = 500 - 220 = 280.
            enemy.Time++;
            enemy.X -= 2;
            if (enemy.Time == 110)
            {
                var player = PlayerState.Instance;

                // The shot starts at the enemy's current position and carries the enemy's Power as
                // its damage.
                var shot = new EnemyShot(enemy.Power, enemy.X, enemy.Y);

                // Aims at the player's NowPoint, the top-left corner set by UpdataPlayerPoint. For
                // example, a player at (100, 130) and an enemy at (280, 130) give dy = 0 and dx =
                // -180, so the angle is 180 degrees.
                var action_Rotation =
                    this.GetRotation(player.NowPoint.X, player.NowPoint.Y, enemy.X, enemy.Y);

                shot.Patterns = new float[2];
                // Passing the array elements by ref lets GetMove write the per-call velocity
                // straight into Patterns. For 180 degrees at speed 2 that is about (-2, 0).
                this.GetMove(action_Rotation, 2, ref shot.Patterns[0], ref shot.Patterns[1]);

                // The lambda reads the velocity from Patterns and applies it to whatever shot it
                // is given. ActionEnemyShotAll passes the shot itself, so the shot moves in a
                // straight line at a fixed speed.
                shot.Move = a =>
                    {
                        a.X += shot.Patterns[0];
                        a.Y += shot.Patterns[1];
                    };

                EnemyShot.List.Add(shot);

                // Resetting Time makes the 110-call firing cycle repeat for as long as the enemy
                // lives.
                enemy.Time = 0;
            }

            if (enemy.X < -10)
            {
                EnemyState.List.Remove(enemy);
            }
        }

        private void ActionEnemy3(EnemyState enemy)
        {
            // Same timing scheme as Enemy2, but the cycle is 150 calls and each volley has two
            // shots.
            enemy.Time++;
            enemy.X -= 2;
            if (enemy.Time == 150)
            {
                // Two passes build two separate shots. Because shot is declared inside the loop
                // body, each lambda captures its own shot and its own Patterns.
                for (int t = 0; t < 2; t++)
                {

                var player = PlayerState.Instance;

                var shot = new EnemyShot(enemy.Power, enemy.X, enemy.Y);

                var action_Rotation =
                    this.GetRotation(player.NowPoint.X, player.NowPoint.Y, enemy.X, enemy.Y);

                // Shots go 30 degrees to either side of the aim line and none goes straight at the
                // player. With an aim of 180 degrees they leave at 150 and 210.
                if(t==0)
                {
                    action_Rotation -= 30;
                }
                else
                {
                    action_Rotation += 30;
                }

                shot.Patterns = new float[2];
                this.GetMove(action_Rotation, 2, ref shot.Patterns[0], ref shot.Patterns[1]);

                shot.Move = a =>
                {
                    a.X += shot.Patterns[0];
                    a.Y += shot.Patterns[1];
                };

                EnemyShot.List.Add(shot);
                }

                enemy.Time = 0;
            }

            if (enemy.X < -10)
            {
                EnemyState.List.Remove(enemy);
            }
        }

        private void ActionEnemy4(EnemyState enemy)
        {
            // Enemy4 moves only 1 px per call and never fires on its own. From x = 500 it is
            // removed on its 511th call, at x = -11.
            enemy.X--;
            if (enemy.X < -10)
            {
                EnemyState.List.Remove(enemy);
            }
        }

        private void ActionEnemy5(EnemyState enemy)
        {
            // Same 150-call cycle as Enemy3, but with three shots per volley.
            enemy.Time++;
            enemy.X -= 2;
            if (enemy.Time == 150)
            {
                // i = 0 fires along the aim line, i = 1 at +30 degrees and i = 2 at -30 degrees,
                // so the spread is centred on the player.
                for (int i = 0; i < 3; i++)
                {
                    var player = PlayerState.Instance;

                var shot = new EnemyShot(enemy.Power, enemy.X, enemy.Y);

                var action_Rotation = this.GetRotation(player.NowPoint.X, player.NowPoint.Y, enemy.X, enemy.Y);

                if (i == 1)
                {
                    action_Rotation += 30;
                }
                else if (i == 2)
                {
                    action_Rotation -= 30;
                }

                shot.Patterns = new float[2];
                this.GetMove(action_Rotation, 2, ref shot.Patterns[0], ref shot.Patterns[1]);

                shot.Move = a =>
                {
                    a.X += shot.Patterns[0];
                    a.Y += shot.Patterns[1];
                };

                EnemyShot.List.Add(shot);
                }

                enemy.Time = 0;
            }
            if (enemy.X < -10)
            {
                EnemyState.List.Remove(enemy);
            }
        }

        private void ActionEnemyShotAll()
        {
            // Walks the shared enemy-shot list by index because shots can be removed inside the
            // loop.
            for (var i = 0; i < EnemyShot.List.Count; i++)
            {
                var shot = EnemyShot.List[i];
                // Each shot moves itself through its Move delegate, here the fixed-velocity
                // lambdas set up by ActionEnemy2, 3 and 5 and by EnemyBomb.
                shot.Move(shot);

                // The keep area is the display grown by 10 px on every side, so a shot is removed
                // only when its 20x20 box no longer overlaps that margin.
                var display_Rect = new SharpDX.RectangleF(
                    -10,
                    -10,
                    Display.DefaultSize.Width + 20,
                    Display.DefaultSize.Height + 20);

                if (!display_Rect.Intersects(new SharpDX.RectangleF(shot.X, shot.Y, 20, 20)))
                {
                    EnemyShot.List.Remove(shot);
                }

                //弾とプレイヤーの当たり判定
                if (new SharpDX.RectangleF(shot.X, shot.Y, 20, 20).Intersects(new SharpDX.RectangleF(PlayerState.Instance.Rect.X, PlayerState.Instance.Rect.Y, PlayerState.Instance.Rect.Width, PlayerState.Instance.Rect.Height))&&
                    PlayerState.Instance.NoDamageDelay==0)
                {
                    // Shot damage uses the same rule as contact damage: it applies only when
                    // NoDamageDelay is 0, then starts a 20-decrement window. The shot is used up
                    // by the hit.
                    PlayerState.Instance.NowHp -= shot.Power;
                    PlayerState.Instance.NoDamageDelay = 20;
                    EnemyShot.List.Remove(shot);
                }
            }
        }

        /// <summary>
        /// Returns the direction from (myX, myY) toward (targetX, targetY) in degrees, from
        /// Math.Atan2, which gives a range of -180 to 180. A target directly to the left gives 180.
        /// </summary>
        private float GetRotation(float targetX, float targetY, float myX, float myY)
        {
            float dy = targetY - myY;
            float dx = targetX - myX;
            float radian = (float)Math.Atan2(dy, dx);
            return radian * 180 / (float)Math.PI;
        }

        private void GetMove(float rotation, int speed, ref float moveX, ref float moveY) {
            // Converts degrees back to radians and scales the unit vector by speed, so the result
            // always has length speed. For example, 45 degrees at speed 2 gives about (1.414,
            // 1.414), and 90 degrees gives about (0, 2), along +Y in the same axes GetRotation
            // uses.
            moveX = (float)Math.Cos(rotation * (Math.PI / 180)) * speed;
            moveY = (float)Math.Sin(rotation * (Math.PI / 180)) * speed;
        }

        /// <summary>
        /// プレイヤーの位置を更新します。
        /// </summary>
        private void UpdataPlayerPoint(MouseEvent mouseEvent)
        {
            //プレイヤーの角基準の座標
            var point = (SharpDX.Point)((SharpDX.Vector2)mouseEvent.CursorPoint - new SharpDX.Vector2(10, 10));

            // Subtracting (10, 10) from the cursor centres a 20x20 player box on it. The clamps
            // then keep the whole box on the display, for example a cursor at (5, 5) becomes (-5,
            // -5) and is clamped to (0, 0).
            point.X = SharpDX.MathUtil.Clamp(point.X, 0, Display.DefaultSize.Width - 20);
            point.Y = SharpDX.MathUtil.Clamp(point.Y, 0, Display.DefaultSize.Height - 20);

            PlayerState.Instance.NowPoint = point;
        }

        /// <summary>
        /// プレイヤーの弾を追加します。
        /// </summary>
        private void AddPlayerShot()
        {
            // ShotDelay drops by one on every call, whether or not a shot is requested. Firing
            // needs it to be exactly 0, and firing sets it to 20, so auto-fire yields one shot
            // every 20 calls.
            PlayerState.Instance.ShotDelay -= 1;

            //右クリックで連射を切り替え
            if (UseMouseButton.Right.GetAtt().NowState ==
                UseMouseState.StartPress)
            {
                // Only the StartPress state toggles auto-fire, so holding the right button
                // switches it once, not on every frame.
                PlayerState.Instance.IsAutoShot = !PlayerState.Instance.IsAutoShot;
            }

            // A left-button StartPress or auto-fire requests a shot. The non-short-circuit |
            // evaluates both sides every call.
            if (
                (UseMouseButton.Left.GetAtt().NowState == UseMouseState.StartPress) |
                (PlayerState.Instance.IsAutoShot == true))
            {
                // A request made while the cooldown is not 0 is dropped rather than queued, so a
                // left click inside the 20-call window fires nothing.
                if (PlayerState.Instance.ShotDelay != 0)
                    return;

                PlayerState.Instance.ShotDelay = 20;

                var ps = new PlayerShot(PlayerState.Instance.Power);
                // The shot starts 20 px to the right of the player's top-left corner, at the right
                // edge of the 20x20 player box, and at the same Y.
                ps.X = PlayerState.Instance.NowPoint.X + 20;
                ps.Y = PlayerState.Instance.NowPoint.Y;

                PlayerShot.List.Add(ps);
            }
        }

        /// <summary>
        /// 弾のアクションを更新します。
        /// </summary>
        private void ActionPlayerShot()
        {
            for (int i = 0; i < PlayerShot.List.Count; i++)
            {
                var shot = PlayerShot.List[i];
                // Player shots only travel right, 5 px per call, and leave the list once X reaches
                // the display width.
                shot.X += 5;

                if (shot.X >= Display.DefaultSize.Width)
                {
                    PlayerShot.List.Remove(shot);
                }

                // Each shot is tested against every enemy. A hit subtracts the shot's Power from
                // the enemy's Hp and removes the shot from PlayerShot.List.
                for (int j = 0; j < EnemyState.List.Count; j++)
                {
                    var enemy = EnemyState.List[j];

                    //弾と敵の当たり判定
                    if (enemy.
                        Rect.
                        Intersects(new SharpDX.Rectangle(shot.X, shot.Y, 20, 20)))
                    {
                        enemy.Hp -= shot.Power;
                        PlayerShot.List.Remove(shot);

                        if (enemy.Hp <= 0)
                        {
                            // A kill credits the enemy's HasGold to the player before the enemy is
                            // removed from the list.
                            PlayerState.Instance.Gold += enemy.HasGold;
                            EnemyState.List.Remove(enemy);
                            if(enemy.Type == EnemyState.EnemyType.Enemy4)
                            {
                                // A destroyed Enemy4 bursts into shots from its last position, so
                                // killing it adds eight enemy shots the player must still avoid.
                                this.EnemyBomb(enemy);
                            }
                        }
                    }
                }
            }
        }

        private void EnemyBomb(EnemyState enemy) 
        {
            // Eight shots spaced 45 degrees apart (0, 45, ..., 315) at speed 2, each using the
            // dead enemy's Power as damage. For example, i = 2 gives 90 degrees and a velocity of
            // about (0, 2).
            for (int i = 0; i < 8; i++)
            {
                var action_Rotation=i*45;

                var shot = new EnemyShot(
                    enemy.Power, enemy.X, enemy.Y);
                shot.Patterns = new float[2];
                this.GetMove(action_Rotation, 2, ref shot.Patterns[0], ref shot.Patterns[1]);

                shot.Move = a =>
                {
                    a.X += shot.Patterns[0];
                    a.Y += shot.Patterns[1];
                };

                EnemyShot.List.Add(shot);
            }
        }

        /// <summary>
        /// Rendering does not check the game-over or clear state, so objects that were frozen stay
        /// visible during the 50-call countdown. Items are drawn in the order player, player shots,
        /// enemies, enemy shots.
        /// </summary>
        public override void OnRender(DisplayRenderer dr)
        {
            //プレイヤーのステータスを表示
            if (PlayerState.Instance.NowHp > 0)
            {
                this.RenderPlayerState(dr);
            }
            //プレイヤーを表示
            PlayerState.Instance.Render(dr);

            //プレイヤーの弾を表示
            foreach (var ps in PlayerShot.List)
            {
                ps.Render(dr);
            }
            foreach (var es in EnemyState.List)
            {
                es.Render(dr);
            }
            foreach (var e in EnemyShot.List)
            {
                e.Render(dr);
            }
        }

        /// <summary>
        /// プレイヤーのステータスを表示します。
        /// </summary>
        private void RenderPlayerState(DisplayRenderer dr)
        {
            // Three status lines in the same colour at x = 10, stacked 20 px apart at y = 10, 30
            // and 50, showing HP, Power and Gold.
            dr.DrawSmallText(
                "Hp " + PlayerState.Instance.NowHp.ToString(),
                new SharpDX.Color(0xFF00FF00),
                10,
                10);

            dr.DrawSmallText(
                "力 " + PlayerState.Instance.Power.ToString(),
                new SharpDX.Color(0xFF00FF00),
                10,
                30);

            dr.DrawSmallText(
                "金 " + PlayerState.Instance.Gold.ToString(),
                new SharpDX.Color(0xFF00FF00),
                10,
                50);
        }
    }
}
