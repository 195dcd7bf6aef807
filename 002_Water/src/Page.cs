/*
 * The page of a water toy: the renderer's water effect drawn over a JPEG as a 400x300 image, five
 * ducks and a reset button. Each frame raised by CompositionTarget.Rendering runs gameloop_tick.
 * The first tick builds the canvas. Later ticks add random ripples, step the renderer into a PNG
 * encoder, show the result as a new bitmap and advance every floating duck. Moving the mouse over
 * the back sprite splashes the water there and starts the water sound if it is idle. Pressing a
 * duck gives it the next click-order number, which picks its sound, and reset puts all five back.
 */
using Helper;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;
using FluxJpeg.Core.Encoder;
using FluxJpeg.Core.Decoder;
using FluxJpeg.Core;
using System.IO;
using Silverlight.Samples;

namespace Water
{
    public partial class Page : UserControl
    {
        #region member variables

        private PngEncoder surface;
        private int _startingWidth = 1140, _startingHeight = 900;
        private bool CanvasLoaded = false;
        private Renderer renderer;
        private FluxJpeg.Core.Image fluxImage;
        /// <summary>
        /// Frames counted since start; RippleWater uses it to act on every tenth frame.
        /// </summary>
        private long tickcount = 0;
        Duck duck1, duck2, duck3, duck4, duck5;
        Image imgwater = new Image();
        Sprite back = new Sprite(503, 620, 0, 0, "images/back.png");
        Sound water;
        /// <summary>
        /// Next click-order number to hand out; it starts at 1 and reset restores it.
        /// </summary>
        int duckindex = 1;

        #endregion

        public Page()
        {
            InitializeComponent();
            this.SizeChanged += new SizeChangedEventHandler(Content_Resized);
            CompositionTarget.Rendering += new System.EventHandler(CompositionTarget_Rendering); 
            // Caps the plugin at 24 frames a second, which also paces the loop driven by
            // Rendering.
            Application.Current.Host.Settings.MaxFrameRate = 24;
        }

        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            gameloop_tick();
        }

        /// <summary>
        /// Runs once, from the first tick, guarded by CanvasLoaded. The encoder and renderer are
        /// sized from imgwater, so renderer pixels match image coordinates.
        /// </summary>
        private void LoadCanvas()
        {
            MyCanvas.Background = new SolidColorBrush(Colors.White);
            water = new Sound("sounds/water.mp3", MyCanvas);
            imgwater.Width = 400;
            imgwater.Height = 300;
            imgwater.SetValue(Canvas.LeftProperty, 40d);
            imgwater.SetValue(Canvas.TopProperty, 150d);
            surface = new PngEncoder((int)imgwater.Width, (int)imgwater.Height);
            renderer = new Renderer((int)imgwater.Width, (int)imgwater.Height);
            renderer.Splash(100, 100, 1);
            back.MouseMove += new System.Windows.Input.MouseEventHandler(back_MouseMove);
            back.MouseLeave += new System.Windows.Input.MouseEventHandler(back_MouseLeave);
            btnReset.Click += new System.Windows.RoutedEventHandler(btnReset_Click);            
            LoadBackgroundImage();
            // Same starting spots that btnReset_Click restores.
            duck1 = new Duck(30, 500, MyCanvas);
            duck2 = new Duck(110, 500, MyCanvas);
            duck3 = new Duck(190, 500, MyCanvas);
            duck4 = new Duck(270, 500, MyCanvas);
            duck5 = new Duck(350, 500, MyCanvas);
            duck1.MouseLeftButtonDown += new MouseButtonEventHandler(duck_MouseLeftButtonDown);
            duck2.MouseLeftButtonDown += new MouseButtonEventHandler(duck_MouseLeftButtonDown);
            duck3.MouseLeftButtonDown += new MouseButtonEventHandler(duck_MouseLeftButtonDown);
            duck4.MouseLeftButtonDown += new MouseButtonEventHandler(duck_MouseLeftButtonDown);
            duck5.MouseLeftButtonDown += new MouseButtonEventHandler(duck_MouseLeftButtonDown);
            MyCanvas.Children.Add(imgwater);
            MyCanvas.Children.Add(back);
            CanvasLoaded = true;

        }

        void btnReset_Click(object sender, RoutedEventArgs e)
        {
            duck1.PosX = 30;
            duck1.PosY = 500;
            duck2.PosX = 110;
            duck2.PosY = 500;
            duck3.PosX = 190;
            duck3.PosY = 500;
            duck4.PosX = 270;
            duck4.PosY = 500;
            duck5.PosX = 350;
            duck5.PosY = 500;
            duck1.Reset();
            duck2.Reset();
            duck3.Reset();
            duck4.Reset();
            duck5.Reset();
            duckindex = 1;
        }

        void back_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {

        }

        /// <summary>
        /// Mouse down fires before the duck's own mouse-up handler, so the number is in place when
        /// the duck picks its sound. A duck already Clicked keeps its number: the first two fresh
        /// ducks pressed get 1 and 2.
        /// </summary>
        void duck_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Duck c = (Duck)sender;
            if (!c.Clicked)
            {
                c.Index = duckindex;                                
                duckindex++;
            }
        }

        void back_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The position is taken relative to imgwater, so the splash lands in the renderer's
            // 400x300 pixel space.
            Point d = e.GetPosition(imgwater);
            
            renderer.Splash((int)d.X, (int)d.Y, 10);
            // IsPlaying is cleared only when the media ends, so the sound is not restarted
            // mid-play.
            if(!water.IsPlaying)
                water.Play();
        }

        void StopSound(string source)
        {
            foreach (Object x in MyCanvas.Children)
            {
                if (x is MediaElement)
                {
                    MediaElement me = (MediaElement)x;
                    if (me.Tag != null)
                    {
                        if (me.Tag.ToString() == source)
                        {
                            me.Stop();
                            MyCanvas.Children.Remove(me);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the named embedded resource into a new tagged MediaElement on the canvas. Unlike
        /// Duck.PlaySound, it does not first remove an earlier copy.
        /// </summary>
        void PlaySound(string source)
        {
            MediaElement me1 = new MediaElement();
            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            Stream s1 = assembly.GetManifestResourceStream(source);
            StreamReader sr1 = new StreamReader(s1);
            me1.SetSource(sr1.BaseStream);
            me1.Tag = source;           
            MyCanvas.Children.Add(me1);
            me1.Play();
            me1.Position = TimeSpan.FromSeconds(0);
        }

        #region loading and update code

        private void LoadBackgroundImage()
        {
            Stream stream = this.GetType().Assembly.GetManifestResourceStream("Water.water.jpg");
            DecodedJpeg image = new FluxJpeg.Core.Decoder.JpegDecoder(stream).Decode();
            // Converted to RGB once; each tick passes it to the renderer's Move and Display.
            fluxImage = image.Image.ChangeColorSpace(ColorSpace.RGB);          
        }

        private void RippleWater(int strength)
        {
            // Acts on every tenth tick, about 2.4 times a second at 24 frames. Each time it adds
            // strength ripples at random points kept 30 pixels inside the 400x300 image.
            if (tickcount % 10 == 0)
            {
                for (int i = 1; i <= strength; i++)
                {
                    int X = Utils.RandomNumber(30, 370);
                    int Y = Utils.RandomNumber(30, 270);
                    renderer.Ripple(X, Y, 50);
                }
            }
        }

        private void gameloop_tick()
        {
            // Counts every tick, including the first one that only loads.
            tickcount++;

            if (!CanvasLoaded)
            {
                LoadCanvas();
            }
            else
            {
                RippleWater(15);
                renderer.Move(surface, fluxImage);
                renderer.Step();
                renderer.Display(surface, fluxImage);
                // Each frame, the encoder's PNG stream becomes a new BitmapImage for imgwater.
                BitmapImage b = new BitmapImage();
                b.SetSource(surface.GetImageStream());
                imgwater.Source = b;

                foreach (Object o in MyCanvas.Children)
                {
                    if (o is Duck)
                    {
                        Duck d = (Duck)o;
                        // Only ducks clicked since the last reset move.
                        if (d.IsFloating)
                        {
                            d.DoFloat();
                        }
                    }
                }

            }
        }

        #endregion

        private void Content_Resized(object sender, System.EventArgs e)
        {

        }

    }
}
