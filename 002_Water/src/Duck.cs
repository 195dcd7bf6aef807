/*
 * A clickable duck sprite on a shared canvas that plays an embedded sound when clicked and then
 * bobs and drifts each time the page's game loop calls DoFloat. The first click while Index is at
 * most 5 plays that numbered sound. Any later click plays a quack and briefly raises the bob
 * height and speed. Each sound is a MediaElement added to the parent canvas and tagged with its
 * resource name, so a replay can find and remove the earlier copy. Reset clears the flags, and the
 * caller restores the position.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Input;
using System.IO;
using System.Reflection;
using System.Windows;
using Helper;
using System.Security.Cryptography;

namespace Water
{
    public class Duck : Sprite
    {
        /// <summary>
        /// Click-order number, set by the page on mouse down, before this duck's mouse-up handler
        /// reads it.
        /// </summary>
        public int Index = 0;        
        private Canvas pc;
        public bool IsFloating = false;
        /// <summary>
        /// Whether the first-float setup (random height and draw order) has run; Reset clears it.
        /// </summary>
        private bool _floating = false;
        public bool Clicked = false;
        /// <summary>
        /// Sum of vertical steps since the start; the bob reverses once it reaches plus or minus
        /// riseoffset.
        /// </summary>
        private double rise = 0;
        /// <summary>
        /// Vertical step per DoFloat call; its sign is the direction.
        /// </summary>
        private double yaddvalue = 0.5;
        private double xaddvalue = 0.5;
        /// <summary>
        /// Bob amplitude: 3 normally, raised to 5 by a later click, then decayed back.
        /// </summary>
        private double riseoffset = 3;

        public Duck(int left, int top, Canvas _parentcanvas) 
            : base(100, 96, left, top, "images/duck.png")
        {
            zIndex = 500;
            Cursor = Cursors.Hand;
            MouseLeftButtonUp += new MouseButtonEventHandler(Duck_MouseLeftButtonUp);           
            Scale(0.7, 0.7);
            _parentcanvas.Children.Add(this);
            pc = _parentcanvas;
        }

        void Duck_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Index <= 5 && !Clicked)
            {
                Clicked = true;
                PlaySound("Water.Sounds." + Index + ".mp3");
            }
            else
            {
                PlaySound("Water.Sounds.Duck.mp3");
                if (riseoffset == 3)
                {
                    riseoffset = 5;
                    // Boosts only when not already boosted: 0.5 or -0.5 both become 2.5, so the
                    // fast bob starts in the positive direction.
                    yaddvalue = Math.Abs(yaddvalue)+2;
                }
            }
            IsFloating = true;
        }

        void StopSound(string source)
        {
            foreach (Object x in pc.Children)
            {
                if (x is MediaElement)
                {
                    MediaElement me = (MediaElement)x;
                    if (me.Tag != null)
                    {
                        if (me.Tag.ToString() == source)
                        {
                            me.Stop();
                            pc.Children.Remove(me);
                            // The break is required, because removing from Children while the
                            // foreach continues would invalidate the enumeration.
                            break;
                        }
                    }
                }
            }
        }

        void PlaySound(string source)
        {
            // Removes an earlier copy of the same sound, so repeated clicks restart it instead of
            // layering copies.
            StopSound(source);
            MediaElement me1 = new MediaElement();
            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            Stream s1 = assembly.GetManifestResourceStream(source);
            StreamReader sr1 = new StreamReader(s1);
            me1.SetSource(sr1.BaseStream);
            // The tag is what StopSound matches on.
            me1.Tag = source;
            pc.Children.Add(me1);
            me1.Play();
            me1.Position = TimeSpan.FromSeconds(0);
        }

        public void Reset()
        {
            IsFloating = false;
            _floating = false;
            Clicked = false;
            
        }
        public void DoFloat()
        {
            // A boost decays by 0.05 per call, about 40 calls from 5 down to 3. Then the next
            // branch restores the normal step and clears rise.
            if (riseoffset > 3)
            {
                riseoffset -= 0.05;
            }
            else if (Math.Abs(yaddvalue) != 0.5)
            {
                riseoffset = 3;
                yaddvalue = 0.5;
                rise = 0;
            }

            // One-time setup: PosY is a random value from 150 to 320 inclusive, and zIndex follows
            // PosY, so ducks lower on screen draw over higher ones.
            if (!_floating)
            {
                _floating = true;
                PosY = Utils.RandomNumber(150, 320);
                this.zIndex = (int)this.PosY;

            }
            

            // Example with step 0.5 and offset 3: rise reaches 3 after 6 calls, the step flips to
            // -0.5, and 12 more calls bring it to -3.
            if (rise >= riseoffset || rise <= riseoffset * -1)
            {
                yaddvalue = yaddvalue * -1;
            }
            // Horizontal drift bounces between 25 and 350.
            if (this.PosX >= 350 || this.PosX <= 25)
            {
                xaddvalue = xaddvalue * -1;
            }
            rise += yaddvalue;
            this.PosY += yaddvalue;
            this.PosX += xaddvalue;
        }
    }
}
