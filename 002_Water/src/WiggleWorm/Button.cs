/*
 * Builds an image button on a Sprite that plays a click sound on left-button release and shows a
 * highlight outline while the pointer is over it. The outline is a second sprite added to the same
 * canvas and parked at PosX -1000 while hidden. Entering the button moves the outline around it
 * and scales both by 1.05. Leaving either one hides the outline and restores the scale.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Helper;

namespace WiggleWorm {
    /// <summary>
    /// Class for an easy button to implement
    /// </summary>
    public class Button : Sprite {

        private Sound _clicksound;
        /// <summary>
        /// The outline's start position is overwritten in the constructor, and Button_MouseEnter
        /// places it relative to this button each time it is shown.
        /// </summary>
        private Sprite _outlinebutton = new Sprite(300, 100, 850, 510, "images/buttonoutline.png");

        /// <summary>
        /// Create a new button
        /// </summary>
        /// <param name="width">button width</param>
        /// <param name="height">button height</param>
        /// <param name="left">screen x pos</param>
        /// <param name="top">screen y pos</param>
        /// <param name="image">pick a button</param>
        /// <param name="_parentcanvas">given canvas</param>
        public Button(int width, int height, int left, int top, string image, Canvas _parentcanvas)
            : base(width, height, left, top, image) {
                MouseEnter += new MouseEventHandler(Button_MouseEnter);
                MouseLeave += new MouseEventHandler(Button_MouseLeave);
                MouseLeftButtonUp += new MouseButtonEventHandler(Button_MouseLeftButtonUp);
                _outlinebutton.MouseLeave += new MouseEventHandler(_outlinebutton_MouseLeave);
                _outlinebutton.MouseMove += new MouseEventHandler(_outlinebutton_MouseMove);
                // PosX -1000 marks the outline as hidden, and Button_MouseEnter tests for exactly
                // this value.
                _outlinebutton.PosX = -1000;
                _outlinebutton.Cursor = Cursors.Hand;
                _parentcanvas.Children.Add(_outlinebutton);
                // The button sits at 551 and the shown outline at 550, so the outline is drawn
                // just behind the button.
                zIndex = 551;
                _clicksound = new Sound("sounds/click.mp3", _parentcanvas);
        }

        private void Button_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            _clicksound.Play();
        }

        /// <summary>
        /// Hide the "selected outlines"
        /// </summary>
        public void HideOutline() {
            _outlinebutton.PosX = -1000;
            Scale(1, 1);
            _outlinebutton.Scale(1, 1);
        }

        private void _outlinebutton_MouseMove(object sender, MouseEventArgs e) {
            // Reuses the enter logic, which acts only while the outline is parked at -1000.
            Button_MouseEnter(sender, e);

        }

        private void _outlinebutton_MouseLeave(object sender, MouseEventArgs e) {
            _outlinebutton.PosX = -1000;
            Scale(1, 1);
            _outlinebutton.Scale(1, 1);
        }

        private void Button_MouseLeave(object sender, MouseEventArgs e) {
            _outlinebutton.PosX = -1000;
            Scale(1, 1);
            _outlinebutton.Scale(1, 1);
        }

        private void Button_MouseEnter(object sender, MouseEventArgs e) {
            if (_outlinebutton.PosX == -1000) {
                _outlinebutton.zIndex = 550;
                // The -12 and -17 offsets frame the button, so a button at (100, 200) puts the
                // outline at (88, 183).
                _outlinebutton.PosX = this.PosX - 12;
                _outlinebutton.PosY = this.PosY - 17;
                _outlinebutton.Scale(1.05, 1.05);
                Scale(1.05, 1.05);
            }
        }
    }
}
