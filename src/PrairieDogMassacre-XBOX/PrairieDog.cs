/*
 * A prairie dog target for a shooting game. It rises out of a hole, may shoot back, reacts to
 * shots and bursts into pieces when killed. The constructor stores base coordinates and derives a
 * zoomed-in set (×1.207) and a zoomed-out set (×0.47). Each Update copies one of these sets into
 * the active x, y and factor, so shotFired and Draw use whichever set the last Update chose. The
 * caller starts an emergence with goUp, then calls Update every frame to run the state machine,
 * shotFired to test hits, and Draw to render.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace PrairieDogMassacre
{
    class PrairieDog
    {
        /// <summary>
        /// The normal cycle is Underground, GoingUp, Up, GoingDown and back to Underground; a hit
        /// moves the dog to Dieing, which also ends in Underground.
        /// </summary>
        public enum PrairieDogStates{Underground, GoingUp, Up, GoingDown, Dieing}

        /// <summary>
        /// Centres of the five hit circles. shotFired rebuilds them on every call from the active x
        /// and factor, so the values set in the constructor are never used for a hit test.
        /// </summary>
        Vector2 head, body1, body2, body3, bottom;

        /// <summary>
        /// Radii are in unscaled image pixels and are multiplied by the active factor. A point
        /// within radius + 100 of any centre counts as a near miss and plays the laugh.
        /// </summary>
        int headRadius = 57;

        int body1Radius = 70;

        int body2Radius = 80; 

        int body3Radius = 85; 

        int bottomRadius = 80;

        /// <summary>
        /// Increased by one on each kill; this class never resets it.
        /// </summary>
        public int NumberKilled;

        /// <summary>
        /// A smaller (more distant) dog gets a larger multiplier, from 5 down to 1. goUp allows a
        /// gun dog only when the multiplier is 3 or less.
        /// </summary>
        public float multiplier;

        public bool gunPD;

        /// <summary>
        /// This class only ever sets this flag to true, when a gun dog reaches the top.
        /// </summary>
        public bool takeLife;

        Random rand = new Random();

        /// <summary>
        /// Rotation for the dead3 to dead8 pieces. It starts at 0 to 89 degrees and is redrawn from
        /// 0 to 359 degrees on each kill.
        /// </summary>
        float drawingAngle;

        /// <summary>
        /// Once set it stays true for the life of this object, so Draw keeps drawing the gore layer
        /// after Dieing ends.
        /// </summary>
        public bool hasDied = false;

        /// <summary>
        /// Alpha for the gore. It drops from 255 to 0 over about one second while Dieing.
        /// </summary>
        float dieingFadeValue;

        /// <summary>
        /// Rise and sink rate, in unscaled texture rows per second. It also sets how long the dog
        /// stays Up.
        /// </summary>
        int speed;
        /// <summary>
        /// Active coordinates, followed by the 720, zoomed-in and zoomed-out copies. Update
        /// overwrites the active values every frame.
        /// </summary>
        int x, x720, xlarge, xsmall;
        int y, y720, ylarge, ysmall;
        float factor, factor720, factorlarge, factorsmall;

        float zoomInFactor = 1.43f;
        float zoomOutFactor = 0.336f;


        /// <summary>
        /// prairieDog holds the texture shown right now. It is switched among the body, gun and
        /// shot textures by goUp, Update and Draw.
        /// </summary>
        Texture2D prairieDog, prairieDog1, prairieDog2, prairieDog3, prairieDogGun, prairieDogGunReversed, shot, shotReversed, holeBack, holeFront, dead1, dead2, dead3, dead4, dead5, dead6, dead7, dead8, bloodyBG;

        /// <summary>
        /// The laugh cue is kept so a new laugh does not start while one is playing, and so a kill
        /// can cut it off.
        /// </summary>
        Cue laughCue;

        SoundBank soundBank;

        /// <summary>
        /// height is how many texture rows stand above the hole, in unscaled pixels. timer counts
        /// seconds spent in Up.
        /// </summary>
        float height, timer;

        /// <summary>
        /// Hole visibility, from 0 to 255. shotFired only accepts hits when this is exactly 255.
        /// </summary>
        float fadeValue;

        public PrairieDogStates currentState;

        /// <summary>
        /// Active piece positions. Update copies them from the IN or OUT set each frame.
        /// </summary>
        Vector2 dead1Location = new Vector2();
        Vector2 dead2Location = new Vector2();
        Vector2 dead3Location = new Vector2();
        Vector2 dead4Location = new Vector2();
        Vector2 dead5Location = new Vector2();
        Vector2 dead6Location = new Vector2();
        Vector2 dead7Location = new Vector2();
        Vector2 dead8Location = new Vector2();

        /// <summary>
        /// Piece positions in zoomed-in coordinates. The OUT set below holds the same pieces in
        /// zoomed-out coordinates. Dieing moves both sets, so switching zoom during the animation
        /// keeps the pieces in place.
        /// </summary>
        Vector2 dead1LocationIN = new Vector2();
        Vector2 dead2LocationIN = new Vector2();
        Vector2 dead3LocationIN = new Vector2();
        Vector2 dead4LocationIN = new Vector2();
        Vector2 dead5LocationIN = new Vector2();
        Vector2 dead6LocationIN = new Vector2();
        Vector2 dead7LocationIN = new Vector2();
        Vector2 dead8LocationIN = new Vector2();

        Vector2 dead1LocationOUT = new Vector2();
        Vector2 dead2LocationOUT = new Vector2();
        Vector2 dead3LocationOUT = new Vector2();
        Vector2 dead4LocationOUT = new Vector2();
        Vector2 dead5LocationOUT = new Vector2();
        Vector2 dead6LocationOUT = new Vector2();
        Vector2 dead7LocationOUT = new Vector2();
        Vector2 dead8LocationOUT = new Vector2();

        /// <summary>
        /// images must hold at least 18 textures in the fixed order read below. x and y are shifted
        /// by -1051 and +448 before scaling. The (int) casts truncate: x = 300 gives xlarge = 362
        /// (from 362.1).
        /// </summary>
        public PrairieDog(int x_coordinate, int y_coordinate, float img_factor, Texture2D[] images, SoundBank SoundBank)
        {
            soundBank = SoundBank;
            x = x_coordinate - 1051;
            x720 = x;
            xlarge = (int)(x*1.207);
            xsmall = (int)(x*0.47);
            y = y_coordinate + 448;
            y720 = y;
            ylarge = (int)(y*1.207);
            ysmall = (int)(y*0.47);
            factor = img_factor;
            factor720 = img_factor;
            factorlarge = factor * 1.207f;
            factorsmall = factor * 0.47f;
            prairieDog1 = images[0];
            prairieDog2 = images[1];
            prairieDog3 = images[2];
            holeBack = images[3];
            holeFront = images[4];
            dead1 = images[5];
            dead2 = images[6];
            dead3 = images[7];
            dead4 = images[8];
            dead5 = images[9];
            dead6 = images[10];
            dead7 = images[11];
            dead8 = images[12];
            bloodyBG = images[13];
            prairieDogGun = images[14];
            prairieDogGunReversed = images[15];
            shot = images[16];
            shotReversed = images[17];

            // Placeholder centres; shotFired replaces them before any test.
            head = new Vector2(x + 82 * factor, (67) * factor);
            body1 = new Vector2(x + 92 * factor, (143) * factor);
            body2 = new Vector2(x + 88 * factor, (211) * factor);
            body3 = new Vector2(x + 102 * factor, (285) * factor);
            bottom = new Vector2(x + 93 * factor, (351) * factor);
            // Example: a factor of 0.2 fails the first test and passes the second, so multiplier =
            // 4.
            if (factor < 0.17)
                multiplier = 5;
            else if (factor < 0.23)
                multiplier = 4;
            else if (factor < 0.29)
                multiplier = 3;
            else if (factor < 0.35)
                multiplier = 2;
            else
                multiplier = 1;

            drawingAngle = MathHelper.ToRadians(rand.Next(0, 90));
        }

        /// <summary>
        /// Does anything only from Underground. Returns true only when it starts a gun dog; in
        /// every other case it returns false.
        /// </summary>
        public bool goUp(bool GunOK)
        {
            if (currentState == PrairieDogStates.Underground)
            {
                gunPD = false;
                // Next(1, 4) yields 1, 2 or 3. Only 2 can produce a gun dog, and only when GunOK
                // is set and the multiplier is at most 3.
                int a = rand.Next(1, 4);
                if (a == 1)
                {
                    prairieDog = prairieDog1;
                }
                else if (a == 2)
                {
                    if (GunOK && multiplier <= 3)
                    {
                        prairieDog = prairieDogGun;
                        gunPD = true;
                    }
                    else
                    {
                        prairieDog = prairieDog2;
                    }
                }
                else
                {
                    prairieDog = prairieDog3; 
                }
                currentState = PrairieDogStates.GoingUp;
                // The hole restarts from invisible, and the dog starts fully below ground.
                fadeValue = 0;
                height = 0;

                int HighSpeed = 500;
                int LowSpeed = 100;

                // Gun dogs move more slowly: 50 to 199 instead of 100 to 499, because the upper
                // bound of Next is excluded.
                if (gunPD)
                {
                    HighSpeed = 200;
                    LowSpeed = 50;
                }

                speed = rand.Next(LowSpeed, HighSpeed);

                if (gunPD == true)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Only a dog that is above ground with a fully faded-in hole can be hit. Returns true only
        /// on a kill.
        /// </summary>
        public bool shotFired(Vector2 location)
        {
            if (currentState != PrairieDogStates.Dieing && currentState != PrairieDogStates.Underground && fadeValue == 255)
            {
                // The centres are rebuilt from the active x and factor because the zoom may have
                // changed since the last call.
                head = new Vector2(x + 82 * factor, (67) * factor);
                body1 = new Vector2(x + 92 * factor, (143) * factor);
                body2 = new Vector2(x + 88 * factor, (211) * factor);
                body3 = new Vector2(x + 102 * factor, (285) * factor);
                bottom = new Vector2(x + 93 * factor, (351) * factor);

                // This moves the centres to where Draw places the sprite without the offset: the
                // sprite top is at y − height × factor.
                head.Y += (y - (height) * factor);
                body1.Y += (y - (height) * factor);
                body2.Y += (y - (height) * factor);
                body3.Y += (y - (height) * factor);
                bottom.Y += (y - (height) * factor);

                // Example: with factor 0.5, a shot within 28.5 of the head kills, and a shot
                // within 78.5 is at least a near miss.
                if ((Vector2.Distance(location, head) <= ((headRadius + 100) * factor) || Vector2.Distance(location, body1) <= ((body1Radius + 100) * factor) || Vector2.Distance(location, body2) <= ((body2Radius + 100) * factor) || Vector2.Distance(location, body3) <= ((body3Radius + 100) * factor) || Vector2.Distance(location, bottom) <= ((bottomRadius + 100) * factor)))
                {
                    // A point below the hole's base line y never kills. It falls through to the
                    // laugh instead.
                    if (location.Y < y)
                    {
                        if (Vector2.Distance(location, head) <= headRadius * factor || Vector2.Distance(location, body1) <= body1Radius * factor || Vector2.Distance(location, body2) <= body2Radius * factor || Vector2.Distance(location, body3) <= body3Radius * factor || Vector2.Distance(location, bottom) <= bottomRadius * factor)
                        {
                            dieingFadeValue = 255;
                            currentState = PrairieDogStates.Dieing;
                            height = 0;
                            hasDied = true;
                            // The angle is redrawn for each death.
                            drawingAngle = MathHelper.ToRadians(rand.Next(0, 360));

                            // Start positions for both zoom levels are computed at once. Each
                            // piece sits at a fixed image-pixel offset from a point 375 scaled
                            // pixels above the hole's base.
                            dead1LocationIN = new Vector2((xlarge + 45 * factorlarge), (-(factorlarge * 375) + (ylarge + 28 * factorlarge)));
                            dead2LocationIN = new Vector2((xlarge + 26 * factorlarge), (-(factorlarge * 375) + (ylarge + 179 * factorlarge)));
                            dead3LocationIN = new Vector2((xlarge + 87 * factorlarge), (-(factorlarge * 375) + (ylarge + 172 * factorlarge)));
                            dead4LocationIN = new Vector2((xlarge + 98 * factorlarge), (-(factorlarge * 375) + (ylarge + 148 * factorlarge)));
                            dead5LocationIN = new Vector2((xlarge + 59 * factorlarge), (-(factorlarge * 375) + (ylarge + 146 * factorlarge)));
                            dead6LocationIN = new Vector2((xlarge + 20 * factorlarge), (-(factorlarge * 375) + (ylarge + 373 * factorlarge)));
                            dead7LocationIN = new Vector2((xlarge + 93 * factorlarge), (-(factorlarge * 375) + (ylarge + 372 * factorlarge)));
                            dead8LocationIN = new Vector2((xlarge + 79 * factorlarge), (-(factorlarge * 375) + (ylarge + 227 * factorlarge)));
                            dead1LocationOUT = new Vector2((xsmall + 45 * factorsmall), (-(factorsmall * 375) + (ysmall + 28 * factorsmall)));
                            dead2LocationOUT = new Vector2((xsmall + 26 * factorsmall), (-(factorsmall * 375) + (ysmall + 179 * factorsmall)));
                            dead3LocationOUT = new Vector2((xsmall + 87 * factorsmall), (-(factorsmall * 375) + (ysmall + 172 * factorsmall)));
                            dead4LocationOUT = new Vector2((xsmall + 98 * factorsmall), (-(factorsmall * 375) + (ysmall + 148 * factorsmall)));
                            dead5LocationOUT = new Vector2((xsmall + 59 * factorsmall), (-(factorsmall * 375) + (ysmall + 146 * factorsmall)));
                            dead6LocationOUT = new Vector2((xsmall + 20 * factorsmall), (-(factorsmall * 375) + (ysmall + 373 * factorsmall)));
                            dead7LocationOUT = new Vector2((xsmall + 93 * factorsmall), (-(factorsmall * 375) + (ysmall + 372 * factorsmall)));
                            dead8LocationOUT = new Vector2((xsmall + 79 * factorsmall), (-(factorsmall * 375) + (ysmall + 227 * factorsmall)));

                            soundBank.PlayCue("squeal");
                            // Any laugh still playing is stopped immediately, so it does not
                            // overlap the squeal.
                            if (laughCue != null)
                                if (laughCue.IsPlaying)
                                {
                                    laughCue.Stop(AudioStopOptions.Immediate);
                                }

                            NumberKilled++;
                            head.Y = 67 * factor;
                            body1.Y = 143 * factor;
                            body2.Y = 211 * factor;
                            body3.Y = 285 * factor;
                            bottom.Y = 351 * factor;

                            return true;
                        }
                    }
                    // A near miss, or a hit below the base line, ends here. A new laugh cue is
                    // fetched only if none is playing.
                    if (laughCue == null || !laughCue.IsPlaying)
                    {
                        laughCue = soundBank.GetCue("laugh");
                        laughCue.Play();
                    }
                }
                
                head.Y = 67 * factor;
                body1.Y = 143 * factor;
                body2.Y = 211 * factor;
                body3.Y = 285 * factor;
                bottom.Y = 351 * factor;
            }
            // Also returned when the dog cannot be hit at all.
            return false;
            
        }

        public void Update(GameTime gameTime, bool zoomedIn)
        {
            // Must run before Draw and shotFired each frame, so they see the coordinate set for
            // the current zoom.
            if (zoomedIn)
            {
                factor = factorlarge;
                x = xlarge;
                y = ylarge;

                dead1Location = dead1LocationIN;
                dead2Location = dead2LocationIN;
                dead3Location = dead3LocationIN;
                dead4Location = dead4LocationIN;
                dead5Location = dead5LocationIN;
                dead6Location = dead6LocationIN;
                dead7Location = dead7LocationIN;
                dead8Location = dead8LocationIN;
            }
            else
            {
                factor = factorsmall;
                x = xsmall;
                y = ysmall;

                dead1Location = dead1LocationOUT;
                dead2Location = dead2LocationOUT;
                dead3Location = dead3LocationOUT;
                dead4Location = dead4LocationOUT;
                dead5Location = dead5LocationOUT;
                dead6Location = dead6LocationOUT;
                dead7Location = dead7LocationOUT;
                dead8Location = dead8LocationOUT;
            }

            // The hole fades out at 255 per second, so it fades from full to clear in about one
            // second. An overshoot below 0 is clamped on the next frame.
            if (currentState == PrairieDogStates.Underground)
            {
                if (fadeValue > 0)
                {
                    fadeValue -= (float)gameTime.ElapsedGameTime.TotalSeconds * 255;
                }
                else
                {
                    fadeValue = 0;
                }
            }
            else if (currentState == PrairieDogStates.GoingUp)
            {
                // The hole fades in first. Rising starts only on the frame after fadeValue is
                // clamped to 255.
                if (fadeValue < 255)
                {
                    fadeValue += (float)gameTime.ElapsedGameTime.TotalSeconds * 255;
                }
                else
                {
                    fadeValue = 255;

                    height += (float)gameTime.ElapsedGameTime.TotalSeconds * speed;

                    // The dog stops 50 texture rows short of full height. Example: with a 400-row
                    // texture at speed 300, it reaches 350 rows after about 1.17 s.
                    if (height >= prairieDog.Height - 50)
                    {
                        height = prairieDog.Height - 50;
                        currentState = PrairieDogStates.Up;
                        timer = 0;
                        // A gun dog fires as soon as it reaches the top.
                        if (gunPD)
                        {
                            soundBank.PlayCue("gunshotPD");
                            takeLife = true;
                        }
                    }
                }
            }
            else if (currentState == PrairieDogStates.Up)
            {
                timer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                // For its first 0.35 s Up, a gun dog shows the muzzle-flash texture. Because the
                // else branch is skipped during that time, a gun dog stays Up for at least 0.35 s.
                if (timer < 0.35 && gunPD)
                {
                    if (Equals(prairieDog, prairieDogGun))
                        prairieDog = shot;
                    else if (Equals(prairieDog, prairieDogGunReversed))
                        prairieDog = shotReversed;
                }
                else
                {
                    // Both shot textures revert to prairieDogGun; Draw flips it again each frame
                    // based on screen side.
                    if (Equals(prairieDog, shot) || Equals(prairieDog, shotReversed))
                    {
                        prairieDog = prairieDogGun;
                    }
                    // 250 / speed is integer division. Speeds 100–125 give 2 s, 126–250 give 1 s,
                    // and above 250 give 0, so those dogs start sinking on their first Up frame.
                    // Slow gun dogs can wait up to 4 s (speed 50–62).
                    if (timer >= (int)(250 / speed))
                    {
                        currentState = PrairieDogStates.GoingDown;
                    }
                }
            }
            else if (currentState == PrairieDogStates.GoingDown)
            {
                // Sinks at the same speed it rose. fadeValue stays 255 until Underground fades it
                // out.
                height -= (float)gameTime.ElapsedGameTime.TotalSeconds * speed;

                if (height <= 0)
                {
                    height = 0;
                    currentState = PrairieDogStates.Underground;
                }
            }
            else if (currentState == PrairieDogStates.Dieing)
            {
                float time = (float)gameTime.ElapsedGameTime.TotalSeconds;
                // The gore fades at 255 per second, clamped to the range 0–255.
                dieingFadeValue -= time * 255;
                if (dieingFadeValue > 255)
                {
                    dieingFadeValue = 255;
                }
                else if (dieingFadeValue < 0)
                {
                    dieingFadeValue = 0;
                }
                if (dieingFadeValue > 0)
                {
                    // This local speed hides the field. Each draw gives 400 to 799, and the angle
                    // is 150 to 189 degrees, so the cosine is always negative.
                    float accelerate = -20000, speed;
                    int lowspeed = 400, highspeed = 800;
                    speed = rand.Next(lowspeed, highspeed);
                    float angle = MathHelper.ToRadians(rand.Next(150, 190));
                    // This is a per-frame displacement with a gravity term rebuilt from the frame
                    // time. Example: factorlarge 0.5, 1/60 s, speed 600, 180 degrees gives moveXIN
                    // ≈ -5 + 0.83 = -4.17 and moveYIN ≈ 0.5 × 2.78 = 1.39. Pieces 5, 3, 4, 6, 7
                    // and 8 all share this displacement, mirrored in X for 6 and 8.
                    float moveXIN = (factorlarge * (speed * time * (float)Math.Cos(angle))) + 50 * time;
                    float moveYIN = (factorlarge * (speed * time * (float)Math.Sin(angle) - ((accelerate * time * time)) / 2f));
                    float moveXOUT = (factorsmall * (speed * time * (float)Math.Cos(angle))) + 50 * time;
                    float moveYOUT = (factorsmall * (speed * time * (float)Math.Sin(angle) - ((accelerate * time * time)) / 2f));
                    // Piece 1 uses its own formula. Subtracting the negative cosine term pushes it
                    // right, and its Y term has the opposite sign from the shared moveYIN.
                    dead1LocationIN.X -= (factorlarge * (speed * time * (float)Math.Cos(angle))) + 100 * time;
                    dead1LocationIN.Y += -(factorlarge * (speed * time * (float)Math.Sin(angle)) + 50 * (time * time) / 2f);
                    dead1LocationOUT.X -= (factorsmall * (speed * time * (float)Math.Cos(angle))) + 100 * time;
                    dead1LocationOUT.Y += -(factorsmall * (speed * time * (float)Math.Sin(angle)) + 50 * (time * time) / 2f);

                    speed = rand.Next(lowspeed, highspeed);
                    angle = MathHelper.ToRadians(rand.Next(150, 190));
                    // Piece 2 uses a second random draw. It adds the negative cosine term plus 75
                    // × time, and subtracting the negative gravity term makes Y grow.
                    dead2LocationIN.X += (factorlarge * (speed * time * (float)Math.Cos(angle))) + 75 * time;
                    dead2LocationIN.Y -= factorlarge * (speed * time * (float)Math.Sin(angle) + (accelerate * time * time) / 2f);
                    dead2LocationOUT.X += (factorsmall * (speed * time * (float)Math.Cos(angle))) + 75 * time;
                    dead2LocationOUT.Y -= factorsmall * (speed * time * (float)Math.Sin(angle) + (accelerate * time * time) / 2f);

                    speed = rand.Next(lowspeed, highspeed);
                    angle = MathHelper.ToRadians(rand.Next(150, 190));
                    dead5LocationIN.X += moveXIN;
                    dead5LocationIN.Y += moveYIN;
                    dead5LocationOUT.X += moveXOUT;
                    dead5LocationOUT.Y += moveYOUT;

                    // Pieces 3, 4, 6, 7 and 8 move only while the gore alpha is above 150, which
                    // is about the first 0.41 s ((255 − 150) / 255).
                    if (dieingFadeValue > 150)
                    {
                        speed = rand.Next(lowspeed, highspeed);
                        angle = MathHelper.ToRadians(rand.Next(150, 190));
                        dead3LocationIN.X += moveXIN;
                        dead3LocationIN.Y += moveYIN;
                        dead3LocationOUT.X += moveXOUT;
                        dead3LocationOUT.Y += moveYOUT;

                        speed = rand.Next(lowspeed, highspeed);
                        angle = MathHelper.ToRadians(rand.Next(150, 190));
                        dead4LocationIN.X += moveXIN;
                        dead4LocationIN.Y += moveYIN;
                        dead4LocationOUT.X += moveXOUT;
                        dead4LocationOUT.Y += moveYOUT;

                        speed = rand.Next(lowspeed, highspeed);
                        angle = MathHelper.ToRadians(rand.Next(150, 190));
                        dead6LocationIN.X -= moveXIN;
                        dead6LocationIN.Y += moveYIN;
                        dead6LocationOUT.X -= moveXOUT;
                        dead6LocationOUT.Y += moveYOUT;

                        speed = rand.Next(lowspeed, highspeed);
                        angle = MathHelper.ToRadians(rand.Next(150, 190));
                        dead7LocationIN.X += moveXIN;
                        dead7LocationIN.Y += moveYIN;
                        dead7LocationOUT.X += moveXOUT;
                        dead7LocationOUT.Y += moveYOUT;

                        speed = rand.Next(lowspeed, highspeed);
                        angle = MathHelper.ToRadians(rand.Next(150, 190));
                        dead8LocationIN.X -= moveXIN;
                        dead8LocationIN.Y += moveYIN;
                        dead8LocationOUT.X -= moveXOUT;
                        dead8LocationOUT.Y += moveYOUT;
                    }
                }
                else
                {
                    // fadeValue is still 255 from before the hit, so once Underground the hole
                    // fades out as usual.
                    currentState = PrairieDogStates.Underground;
                }
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, Vector2 offset, int backgroundWidth)
        {
            // With no dog drawn, only the hole is shown, so it can fade out.
            if (currentState == PrairieDogStates.Underground || currentState == PrairieDogStates.Dieing)
            {
                if (fadeValue > 0)
                {
                    // holeBack's bottom sits 100 scaled pixels below y. holeFront's top sits 150
                    // scaled pixels above y.
                    spriteBatch.Draw(holeBack, new Rectangle((int)(x + offset.X - 100 * factor), (int)(y + offset.Y - ((holeBack.Height-100)) * factor), (int)(holeBack.Width * factor), (int)(holeBack.Height * factor)), new Color((int)fadeValue, (int)fadeValue, (int)fadeValue, (int)fadeValue));
                    spriteBatch.Draw(holeFront, new Rectangle((int)(x + offset.X - 100 * factor), (int)(y + offset.Y - (150) * factor), (int)(holeBack.Width * factor), (int)(holeBack.Height * factor)), new Color((int)fadeValue, (int)fadeValue, (int)fadeValue, (int)fadeValue));
                }
            }

            // Pieces 1, 2 and 5 and the blood fade with dieingFadeValue. Pieces 3, 4, 6, 7 and 8
            // are drawn with Color.White and rotated by drawingAngle about their top-left corner.
            if (currentState == PrairieDogStates.Dieing || hasDied)
            {
                spriteBatch.Draw(bloodyBG, new Rectangle((int)(x + offset.X - 125 * factor), (int)(y + offset.Y - 350 * factor), (int)(bloodyBG.Width * factor), (int)(bloodyBG.Height * factor)), new Color((int)dieingFadeValue, (int)dieingFadeValue, (int)dieingFadeValue, (int)dieingFadeValue));
                spriteBatch.Draw(dead1, new Rectangle((int)(dead1Location.X + offset.X), (int)(dead1Location.Y + offset.Y), (int)(dead1.Width * factor), (int)(dead1.Height * factor)), new Color((int)dieingFadeValue, (int)dieingFadeValue, (int)dieingFadeValue, (int)dieingFadeValue));
                spriteBatch.Draw(dead2, new Rectangle((int)(dead2Location.X + offset.X), (int)(dead2Location.Y + offset.Y), (int)(dead2.Width * factor), (int)(dead2.Height * factor)), new Color((int)dieingFadeValue, (int)dieingFadeValue, (int)dieingFadeValue, (int)dieingFadeValue));
                spriteBatch.Draw(dead5, new Rectangle((int)(dead5Location.X + offset.X), (int)(dead5Location.Y + offset.Y), (int)(dead5.Width * factor), (int)(dead5.Height * factor)), new Color((int)dieingFadeValue, (int)dieingFadeValue, (int)dieingFadeValue, (int)dieingFadeValue));
                spriteBatch.Draw(dead3, new Rectangle((int)(dead3Location.X + offset.X), (int)(dead3Location.Y + offset.Y), (int)(dead3.Width * factor), (int)(dead3.Height * factor)), null, Color.White, drawingAngle, new Vector2(0, 0), SpriteEffects.None, 0);
                spriteBatch.Draw(dead4, new Rectangle((int)(dead4Location.X + offset.X), (int)(dead4Location.Y + offset.Y), (int)(dead4.Width * factor), (int)(dead4.Height * factor)), null, Color.White, drawingAngle, new Vector2(0, 0), SpriteEffects.None, 0);
                spriteBatch.Draw(dead6, new Rectangle((int)(dead6Location.X + offset.X), (int)(dead6Location.Y + offset.Y), (int)(dead6.Width * factor), (int)(dead6.Height * factor)), null, Color.White, drawingAngle, new Vector2(0, 0), SpriteEffects.None, 0);
                spriteBatch.Draw(dead7, new Rectangle((int)(dead7Location.X + offset.X), (int)(dead7Location.Y + offset.Y), (int)(dead7.Width * factor), (int)(dead7.Height * factor)), null, Color.White, drawingAngle, new Vector2(0, 0), SpriteEffects.None, 0);
                spriteBatch.Draw(dead8, new Rectangle((int)(dead8Location.X + offset.X), (int)(dead8Location.Y + offset.Y), (int)(dead8.Width * factor), (int)(dead8.Height * factor)), null, Color.White, drawingAngle, new Vector2(0, 0), SpriteEffects.None, 0);
            }

            // Drawing in the order holeBack, dog, holeFront puts the dog between the hole layers.
            if (currentState != PrairieDogStates.Underground)
            {
                spriteBatch.Draw(holeBack, new Rectangle((int)(x + offset.X - 100 * factor), (int)(y + offset.Y - ((holeBack.Height-100)) * factor), (int)(holeBack.Width * factor), (int)(holeBack.Height * factor)), new Color((int)fadeValue, (int)fadeValue, (int)fadeValue, (int)fadeValue));
                // When the dog's horizontal centre is right of screen x 640, the reversed gun
                // texture is used; otherwise the normal one is.
                if (x + offset.X > 640 - prairieDog.Width * factor / 2 && Equals(prairieDog, prairieDogGun))
                    prairieDog = prairieDogGunReversed;
                else if (x + offset.X <= 640 - prairieDog.Width * factor / 2 && Equals(prairieDog, prairieDogGunReversed))
                    prairieDog = prairieDogGun;
                if (x + offset.X > 640 - prairieDog.Width * factor / 2 && Equals(prairieDog, shot))
                    prairieDog = shotReversed;
                else if (x + offset.X <= 640 - prairieDog.Width * factor / 2 && Equals(prairieDog, shotReversed))
                    prairieDog = shot;
                // The shot textures need a horizontal nudge. Subtracting adjust moves shotReversed
                // 27 scaled pixels left and shot 5 scaled pixels right.
                float adjust = 0;
                float shfAdjust = 27 * factor;
                float shAdjust = -5 * factor;
                if (Equals(prairieDog, shotReversed))
                    adjust = shfAdjust;
                if (Equals(prairieDog, shot))
                    adjust = shAdjust;
                // The source rectangle takes only the top `height` rows. The destination is height
                // × factor tall, with its bottom at y, so the emerged part shows at correct scale
                // without stretching.
                spriteBatch.Draw(prairieDog, new Rectangle((int)(x + offset.X - adjust), (int)(y + offset.Y - height * factor), (int)(prairieDog.Width * factor), (int)(height * factor)), new Rectangle(0, 0, prairieDog.Width, (int)(height)), Color.White);
                // holeFront is sized with holeBack's dimensions.
                spriteBatch.Draw(holeFront, new Rectangle((int)(x + offset.X - 100 * factor), (int)(y + offset.Y - (150) * factor), (int)(holeBack.Width * factor), (int)(holeBack.Height * factor)), new Color((int)fadeValue, (int)fadeValue, (int)fadeValue, (int)fadeValue));
            }
        }
    }
}
