using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Helper {
    /// <summary>
    /// Class to create a vectorshape on a canvas (i.c. an ellipse or rectangle)
    /// </summary>
    public class VectorShape : Control {

        /// <summary>
        /// The shape-only constructor builds an ellipse for circle and a rectangle for every other
        /// value, triangle included; the path constructor ignores this value.
        /// </summary>
        public enum enShape { circle, triangle, rectangle };
    
        /// <summary>
        /// The last sprite with which the vectorshape collided
        /// will be updated everytime IntersectsWith is called
        public Sprite LastIntersectSprite;

        /// <summary>
        /// Only the part named in the loaded template exists, so at most one of these three fields
        /// is non-null and the others stay null for the life of the shape.
        /// </summary>
        private Ellipse _vectorellipse;
        private Path _vectorpath;
        private Rectangle _vectorrectangle;
        private RotateTransform _vectorpathtransform;
        private int _width;
        private int _height;
        private int _zIndex;
        private string _shapeTemplate;
        private double _StrokeThickness = 1;
        private Color _StrokeColor = Colors.Black;
        private Color _FillColor = Colors.White;
        private double _posX = 0;
        private double _posY = 0;

        /// <summary>
        /// Create a new vectorshape
        /// </summary>
        /// <param name="width">width of the shape in pixels</param>
        /// <param name="height">height of the shape in pixels</param>
        /// <param name="left">startlocation on the Canvas</param>
        /// <param name="top">startlocation on the Canvas</param>
        /// <param name="shape">shape of the shape (enShape.cirle or enShape.rectangle)</param>
        public VectorShape(int width, int height, int left, int top, enShape shape, string pathdata) {
            // pathdata is placed verbatim inside the Data attribute, so it must be path markup
            // syntax with no double quote in it, or XamlReader.Load throws.
            _shapeTemplate = @"<ControlTemplate xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation""
                 xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml"">
    <Path Data=""" + pathdata + @""" x:Name=""VectorPath"">
      <Path.RenderTransform>
          <TransformGroup>
              <RotateTransform x:Name=""VectorPathTransform"">
              </RotateTransform>
          </TransformGroup>
      </Path.RenderTransform>
    </Path>
</ControlTemplate>";

            // Width and height must be stored before ApplyTemplate, because OnApplyTemplate reads
            // them to centre the rotation.
            _width = width;
            _height = height;
            Template = (ControlTemplate)System.Windows.Markup.XamlReader.Load(_shapeTemplate);
            // ApplyTemplate runs OnApplyTemplate, which fills the part fields used on the lines
            // below.
            ApplyTemplate();
            PosX = left;
            PosY = top;
           
            
                // Stretch.Fill scales the path geometry to exactly width by height, whatever the
                // coordinates in pathdata.
                _vectorpath.Width = width;
                _vectorpath.Height = height;
                // These brushes match the defaults of _FillColor and _StrokeColor, so the
                // properties report what is drawn.
                _vectorpath.Fill = new SolidColorBrush(Colors.White);
                _vectorpath.Stroke = new SolidColorBrush(Colors.Black);
                _vectorpath.Stretch = Stretch.Fill;
        }

        /// <summary>
        /// Create a new vectorshape
        /// </summary>
        /// <param name="width">width of the shape in pixels</param>
        /// <param name="height">height of the shape in pixels</param>
        /// <param name="left">startlocation on the Canvas</param>
        /// <param name="top">startlocation on the Canvas</param>
        /// <param name="shape">shape of the shape (enShape.cirle or enShape.rectangle)</param>
        public VectorShape(int width, int height, int left, int top, enShape shape) {
            if (shape == enShape.circle) {
                _shapeTemplate = @"<ControlTemplate xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation""
                 xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml"">
     <Ellipse x:Name=""VectorEllipse"">
     </Ellipse>
</ControlTemplate>";
            } else {
                _shapeTemplate = @"<ControlTemplate xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation""
                 xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml"">
     <Rectangle x:Name=""VectorRectangle"">
     </Rectangle>
</ControlTemplate>";
            }

            _width = width;
            _height = height;
            Template = (ControlTemplate)System.Windows.Markup.XamlReader.Load(_shapeTemplate);
            ApplyTemplate();
            PosX = left;
            PosY = top;
            // Same test as when the template was chosen, so only the part that was actually loaded
            // is dereferenced.
            if (shape == enShape.circle) {
                _vectorellipse.Width = width;
                _vectorellipse.Height = height;
                _vectorellipse.Fill = new SolidColorBrush(Colors.White);
                _vectorellipse.Stroke = new SolidColorBrush(Colors.Black);
            } else {
                _vectorrectangle.Width = width;
                _vectorrectangle.Height = height;
                _vectorrectangle.Fill = new SolidColorBrush(Colors.White);
                _vectorrectangle.Stroke = new SolidColorBrush(Colors.Black);
            }
        }

        /// <summary>
        /// Set the width of the vectorshape in pixels
        /// </summary>
        /// <param name="value">width in pixels</param>
        public void setWidth(int value) {
            _width = value;
            if (_vectorellipse != null) _vectorellipse.Width = value;
            if (_vectorpath != null) _vectorpath.Width = value;
            if (_vectorrectangle != null) _vectorrectangle.Width = value;
        }

        /// <summary>
        /// Set the height of the vectorshape in pixels
        /// </summary>
        /// <param name="value">height in pixels</param>
        public void setHeight(int value) {
            _height = value;
            if (_vectorellipse != null) _vectorellipse.Height = value;
            if (_vectorpath != null) _vectorpath.Height = value;
            if (_vectorrectangle != null) _vectorrectangle.Height = value;
        }

        /// <summary>
        /// Get the width of the vectorshape
        /// </summary>
        /// <returns>width of the vectorshape</returns>
        public int GetWidth() {
            return _width;
        }

        /// <summary>
        /// Get the height of the vectorshape
        /// </summary>
        /// <returns>height of the vectorshape</returns>
        public int GetHeight() {
            return _height;
        }

        /// <summary>
        /// Get or set the width of the stroke in pixels
        /// </summary>
        public double StrokeThickness {
            get { return _StrokeThickness; }
            set {
                _StrokeThickness = value;
                // Null checks are needed because only one of the three parts exists for a given
                // shape.
                if (_vectorellipse != null) _vectorellipse.StrokeThickness = value;
                if (_vectorpath != null) _vectorpath.StrokeThickness = value;
                if (_vectorrectangle != null) _vectorrectangle.StrokeThickness = value;
            }
        }

        /// <summary>
        /// Get or set the colour of the stroke
        /// </summary>
        public Color StrokeColor {
            get { return _StrokeColor; }
            set {
                _StrokeColor = value;
                if (_vectorellipse != null) _vectorellipse.Stroke = new SolidColorBrush(_StrokeColor);
                if (_vectorpath != null) _vectorpath.Stroke = new SolidColorBrush(_StrokeColor);
                if (_vectorrectangle != null) _vectorrectangle.Stroke = new SolidColorBrush(_StrokeColor);
            }
        }
        
        /// <summary>
        /// Get or set the colour of the fill
        /// </summary>
        public Color FillColor {
            get { return _FillColor; }
            set { 
                _FillColor = value;
                if (_vectorellipse != null) _vectorellipse.Fill = new SolidColorBrush(_FillColor);
                if (_vectorpath != null) _vectorpath.Fill = new SolidColorBrush(_FillColor);
                if (_vectorrectangle != null) _vectorrectangle.Fill = new SolidColorBrush(_FillColor);
            }
        }

        /// <summary>
        /// Get the objects inside the template since it's dynamically loaded at run-time
        /// </summary>
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            _vectorellipse = GetTemplateChild("VectorEllipse") as Ellipse;
            _vectorpath = GetTemplateChild("VectorPath") as Path;
            _vectorrectangle = GetTemplateChild("VectorRectangle") as Rectangle;
            _vectorpathtransform = GetTemplateChild("VectorPathTransform") as RotateTransform;
            // The rotation centre is the middle of the box, using integer division: 40 by 30 gives
            // (20, 15), and 41 by 31 also gives (20, 15).
            if (_vectorpathtransform != null) _vectorpathtransform.CenterX = _width / 2;
            if (_vectorpathtransform != null) _vectorpathtransform.CenterY = _height / 2;
        }

        /// <summary>
        /// Get or set the Z-index of the vectorshape
        /// </summary>
        public int zIndex {
            get { return _zIndex; }
            set {
                _zIndex = value;
                // Canvas.ZIndex only affects drawing order when the shape is a child of a Canvas.
                this.SetValue(Canvas.ZIndexProperty, _zIndex);
            }
        }

        /// <summary>
        /// Get and set the x position of the vectorshape on the canvas
        /// </summary>
        public double PosX {
            get { return _posX; }
            set {
                _posX = value;
                this.SetValue(Canvas.LeftProperty, _posX);
            }
        }

        /// <summary>
        /// Get and set the Y position of the vectorshape on the canvas
        /// </summary>
        public double PosY {
            get { return _posY; }
            set {
                this._posY = value;
                this.SetValue(Canvas.TopProperty, _posY);
            }
        }

        /// <summary>
        /// Rotate the vector's object 
        /// Note: doens't do a thing with the left or right property
        /// </summary>
        /// <param name="angle">rotation in degrees</param>
        public void Rotate(int angle) {
            // The angle accumulates, so Rotate(45) twice gives 90. Ellipse and rectangle templates
            // have no transform, so for them this does nothing.
            if (_vectorpathtransform != null) _vectorpathtransform.Angle += angle;
            if (_vectorpathtransform != null) _vectorpathtransform.Transform(new Point(_width, _height));
        }

        /// <summary>
        /// Resets the rotation to 0
        /// </summary>
        public void ResetRotate() {
            if (_vectorpathtransform != null) _vectorpathtransform.Angle = 0;
            if (_vectorpathtransform != null) _vectorpathtransform.Transform(new Point(_width, _height));
        }


        /// <summary>
        /// returns true when the vectorshape collide with the given sprite
        /// will set the LastIntersectSprite property on the sprite when a collision happens
        /// </summary>
        /// <param name="sp">The sprite with which may be collided</param>
        /// <returns>True when the two objects have intersection, otherwise false</returns>
        public bool IntersectsWith(Sprite sp) {
            // Collision uses the unrotated box from PosX, PosY and the stored width and height, so
            // Rotate has no effect on it.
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
            // This second test catches the sprite's right edge falling inside this shape, which
            // also covers one box lying wholly inside the other.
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
                // LastIntersectSprite is overwritten on every call and set to null on a miss, so
                // after testing several sprites it reflects only the last call.
                LastIntersectSprite = sp;
                return true;
            } else {
                LastIntersectSprite = null;
                return false;
            }
        }
    }
}
