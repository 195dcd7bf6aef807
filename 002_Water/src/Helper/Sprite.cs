using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace Helper
{
    /// <summary>
    /// Class to display an image on a canvas inside a silverlight page
    /// </summary>
    public class Sprite : Control {

        /// <summary>
        /// The last sprite with which the sprite collided
        /// will be updated everytime IntersectsWith is called
        public Sprite LastIntersectSprite;

        private Image _spriteImage;
        private RotateTransform _rotateTransform;
        private ScaleTransform _scaleTransform;
        private int _width;
        private int _height;
        private int _zIndex;
        private double _posX = 0;
        private double _posY = 0;
        private double _Opacity = 1;
        /// <summary>
        /// The rotate transform comes before the scale transform in the group; both get the same
        /// centre.
        /// </summary>
        private string _spriteTemplate = @"<ControlTemplate xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation""
                  xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml"">
    <Image x:Name=""SpriteImage"">   
        <Image.RenderTransform>      
          <TransformGroup>      
          <RotateTransform x:Name=""ImageTransform"">      
          </RotateTransform>      
          <ScaleTransform x:Name=""ImageTransform_Scale"">      
          </ScaleTransform>      
          </TransformGroup>   
        </Image.RenderTransform>
    </Image>
</ControlTemplate>";

        /// <summary>
        /// Create a sprite that can load and display an image
        /// </summary>
        /// <param name="width">width of the sprite in pixels</param>
        /// <param name="height">height of the sprite in pixels</param>
        /// <param name="left">left location on the canvas</param>
        /// <param name="top">top location on the canvas</param>
        /// <param name="image">uri to the location of the image</param>
        public Sprite(int width, int height, int left, int top, string image) {
            // Width and height must be set before ApplyTemplate, because OnApplyTemplate uses them
            // for the transform centres.
            _width = width;
            _height = height;
            
            Template = (ControlTemplate)System.Windows.Markup.XamlReader.Load(_spriteTemplate);
            // ApplyTemplate must come before SetImage, which writes to _spriteImage as filled in
            // by OnApplyTemplate.
            ApplyTemplate();
            SetImage(image);
            PosX = left;
            PosY = top;

        }

        /// <summary>
        /// Set the width of the sprite in pixels
        /// </summary>
        /// <param name="value">width in pixels</param>
        public void setWidth(int value) {
            // This changes only the box used by IntersectsWith. The image size and the transform
            // centres keep their earlier values.
            _width = value;
        }
        
        /// <summary>
        /// Set the height of the sprite in pixels
        /// </summary>
        /// <param name="value">height in pixels</param>
        public void setHeight(int value) {
            _height = value;
        }

        /// <summary>
        /// Get the width of the sprite
        /// </summary>
        /// <returns>width of the sprite</returns>
        public int GetWidth() {
            return _width;
        }

        /// <summary>
        /// Get the height of the sprite
        /// </summary>
        /// <returns>height of the sprite</returns>
        public int GetHeight() {
            return _height;
        }

        /// <summary>
        /// Get the objects inside the template since it's dynamically loaded at run-time
        /// </summary>
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            _spriteImage = GetTemplateChild("SpriteImage") as Image;
            _rotateTransform = GetTemplateChild("ImageTransform") as RotateTransform;
            _scaleTransform = GetTemplateChild("ImageTransform_Scale") as ScaleTransform;
            // Centres use integer division: 64 by 48 gives (32, 24), and 65 by 49 also gives (32,
            // 24).
            _rotateTransform.CenterX = _width / 2;
            _rotateTransform.CenterY = _height / 2;
            _scaleTransform.CenterX = _width / 2;
            _scaleTransform.CenterY = _height / 2;
        }

        /// <summary>
        /// Reset the image shown in the sprite
        /// </summary>
        /// <param name="resource">new uri tho the image</param>
        public void SetImage(string resource) {
            // The path must be relative. An absolute string such as one starting with a scheme
            // makes the Uri constructor throw.
            Uri imageUri = new Uri(resource, UriKind.Relative);
            ImageSource imageSrc = new BitmapImage(imageUri);
            _spriteImage.Source = imageSrc;
        }

        /// <summary>
        /// Get and set the opacity of the sprite image
        /// </summary>
        public double Opacity {
            get { return _Opacity; }
            set {
                _Opacity = value;
                // Only the inner image's opacity is set; the control's own inherited opacity is
                // left unchanged.
                _spriteImage.Opacity = value;
            }
        }

        /// <summary>
        /// Get and set the zIndex of the sprite
        /// </summary>
        public int zIndex {
            get { return _zIndex; }
            set {
                _zIndex = value;
                this.SetValue(Canvas.ZIndexProperty, _zIndex);
            }
        }
        
        /// <summary>
        /// Get and set the x position of the sprite
        /// </summary>
        public double PosX {
            get { return _posX;  }
            set {
                _posX = value;
                this.SetValue(Canvas.LeftProperty, _posX);
            }
        }

        /// <summary>
        /// Get and set the y position of the sprite
        /// </summary>
        public double PosY {
            get { return _posY; }
            set {
                this._posY = value;
                this.SetValue(Canvas.TopProperty, _posY);
            }
        }

        /// <summary>
        /// Rotate the sprites image 
        /// Note: doens't do a thing with the left or right property
        /// </summary>
        /// <param name="angle">rotation in degrees</param>
        public void Rotate(int angle) {
            // The angle accumulates: Rotate(30) three times gives 90, and ResetRotate returns it
            // to 0.
            _rotateTransform.Angle += angle;
            _rotateTransform.Transform(new Point(_width, _height));
        }

        /// <summary>
        /// Resets the rotation to 0
        /// </summary>
        public void ResetRotate() {
            _rotateTransform.Angle = 0;
            _rotateTransform.Transform(new Point(_width, _height));
        }


        /// <summary>
        /// returns true when the sprite collide with the given sprite
        /// will set the LastIntersectSprite property on the sprite when a collision happens
        /// </summary>
        /// <param name="sp">The sprite with which may be collided</param>
        /// <returns>True when the two sprites have intersection, otherwise false</returns>
        public bool IntersectsWith(Sprite sp) {
            // The collision box ignores Rotate and Scale. It is always the stored width and height
            // placed at PosX and PosY.
            double r1_right = PosX + _width;
            double r2_right = sp.PosX + sp.GetWidth();
            double r1_bottom = PosY + _height;
            double r2_bottom = sp.PosY + sp.GetHeight();
            bool r1r2_x_together = false;
            bool r1r2_y_together = false;

            //check horizontal
            if (r1_right >= (sp.PosX) && r1_right <= r2_right) {  
                r1r2_x_together = true;
            }
            if (r2_right >= (PosX) && r2_right <= r1_right) {        
                r1r2_x_together = true;
            }

            //check vertical
            if (r1_bottom >= sp.PosY && r1_bottom <= r2_bottom) {
                r1r2_y_together = true;
            }
            if (r2_bottom >= PosY && r2_bottom <= r1_bottom) {
                r1r2_y_together = true;
            }

            //if both x and height pass then there is an intersection
            if(r1r2_x_together && r1r2_y_together) {
                // LastIntersectSprite is overwritten on every call and set to null on a miss.
                LastIntersectSprite = sp;
                return true;
            } else {
                LastIntersectSprite = null;
                return false;
            }
        }

        /// <summary>
        /// Scales the image of the sprite with a certain x and y factor
        /// </summary>
        /// <param name="scalex">scale factor for x direction</param>
        /// <param name="scaley">scale factor for y direction</param>
        public void Scale(double scalex, double scaley) {
            // The factors are absolute, not multiplied with the previous scale, so Scale(1, 1)
            // restores the original size.
            _scaleTransform.ScaleX = scalex;
            _scaleTransform.ScaleY = scaley;
        }
    }
}
