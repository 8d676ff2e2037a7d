/*
 * A per-tick script that reads two button chords to toggle a flight mode and player invincibility,
 * and while flying sets the player's velocity along the gameplay camera's direction. Each toggle
 * has a latch flag, so holding a chord flips the state only once. The latch clears only after the
 * chord is let go. Toggling invincibility starts a 200-tick counter that shows the current state
 * as on-screen text.
 */
using System;
using System.Drawing;
using RDR2;
using RDR2.Native;
using RDR2.Math;
using RDR2.UI;

namespace RocketMode
{
    public class Client
        : Script
    {
        public Client()
        {
            txt = new TextElement("test", txtPos, txtScale);

            Tick += OnTick;
            Interval = 1;
        }

        private TextElement txt;
        private bool rocketMode;
        private bool rocketButtonPressed;

        private bool invuln;
        private bool invulnPressed;

        /// <summary>
        /// Ticks left to show the invincibility text. It is set on each invincibility toggle and
        /// counts down to zero.
        /// </summary>
        private int invulnDisplayCounter;

        private System.Drawing.PointF txtPos = new System.Drawing.PointF(300, 300);
        private float txtScale = 0.3f;

        private Single baseSpeed = 10f;
        /// <summary>
        /// Multiplier applied to the running speed, not to baseSpeed alone.
        /// </summary>
        private float multBaseSpeed = 100f;

        private Vector3 velDirection = Vector3.Zero;

        private void OnTick(object sender, EventArgs evt)
        {
            //Check Rocket toggle
            if ((Game.IsControlPressed(0, (Control)(-620139643)) && Game.IsControlPressed(0, (Control)(-640622144))) || (Game.IsControlPressed(0, (Control)(-513041747)) && Game.IsControlPressed(0, (Control)(-455946723))))
            {
                // Each toggle needs the chord to be released and pressed again. Without the latch,
                // the mode would flip on every tick the chord is held.
                if (!rocketButtonPressed)
                {
                    rocketButtonPressed = true;
                    rocketMode = !rocketMode;
                    // Gravity is off while flying and is turned back on when flight is toggled
                    // off.
                    Game.Player.Character.HasGravity = !rocketMode;
                }
            }
            // The latch clears only when both chord alternatives are broken, meaning at least one
            // button of each pair is up.
            if ((!Game.IsControlPressed(0, (Control)(-620139643)) || !Game.IsControlPressed(0, (Control)(-640622144))) && ((!Game.IsControlPressed(0, (Control)(-513041747)) || !Game.IsControlPressed(0, (Control)(-455946723)))))
            { rocketButtonPressed = false; }

            //Check Invuln toggle
            if ((Game.IsControlPressed(0, (Control)(-640622144)) && Game.IsControlPressed(0, (Control)613911080)) || (Game.IsControlPressed(0, (Control)(-455946723)) && Game.IsControlPressed(0, (Control)(-403992187))))
            {
                if (!invulnPressed)
                {
                    invulnPressed = true;
                    invuln = !invuln;
                    Game.Player.Character.IsInvincible = invuln;
                    invulnDisplayCounter = 200;
                }
            }
            if ((!Game.IsControlPressed(0, (Control)(-640622144)) || !Game.IsControlPressed(0, (Control)613911080)) && (!Game.IsControlPressed(0, (Control)(-455946723)) || !Game.IsControlPressed(0, (Control)(-403992187))))
            { invulnPressed = false; }


            if (rocketMode)
            {
                // While flying, invincibility is written again on every tick.
                Game.Player.Character.IsInvincible = invuln;

                Function.Call((Hash)3633413840029605738L, -180f, 180f);

                if (!Game.Player.Character.IsRagdoll)
                {
                    Function.Call(unchecked((Hash)(-5865380420870110134L)), Game.Player.Character);
                }

                //Increase/Decrease speed
                Single speed = baseSpeed;
                if (Game.IsControlPressed(0, (Control)unchecked((int)0x8FD015D8) /* control_frontend_lt */))
                {
                    // The order matters: add, then halve, then multiply. With baseSpeed 10 and all
                    // three held, the speed is (10 + 10) × 0.5 × 100 = 1000.
                    speed += baseSpeed;
                }
                if (Game.IsControlPressed(0, (Control)(-763919645)))
                {
                    speed *= .5f;
                }
                if(Game.IsControlPressed(0, (Control)130948705 /* control_mp_ped_speed */))
                {
                    speed *= multBaseSpeed;
                }

                //Get Player Camera rotation
                Vector3 plycamrot = Function.Call<Vector3>(Hash.GET_GAMEPLAY_CAM_ROT);

                //Calculate Velocity Direction based on Player Camera rotation
                // Pitch X and heading Z in degrees, heading offset by 90. The vector is unit
                // length, e.g. pitch 0, heading 0 gives (0, 1, 0).
                var vx = (float)(Math.Cos(plycamrot.X * Math.PI / 180) * Math.Cos((plycamrot.Z + 90f) * Math.PI / 180));
                var vy = (float)(Math.Cos(plycamrot.X * Math.PI / 180) * Math.Sin((plycamrot.Z + 90f) * Math.PI / 180));
                var vz = (float)Math.Sin(plycamrot.X * Math.PI / 180);
                // The direction is kept in a field but is rebuilt fully each tick, so no earlier
                // value carries over.
                velDirection = new Vector3(vx, vy, vz);

                //Apply calculated Velocity to Player
                Game.Player.Character.Velocity = velDirection * speed;

                //Apply Player Cam rotation to Player to make camera follow player while moving
                Game.Player.Character.Rotation = plycamrot;

            }
            // The text is rebuilt each tick so it shows the current flag. It is drawn once per
            // tick until the counter reaches zero.
            if (invulnDisplayCounter > 0)
            {
                txt = new TextElement("Player is Invincible: " + invuln.ToString(), txtPos, txtScale);
                txt.Draw();
                invulnDisplayCounter--;
            }

        }
    }
}
