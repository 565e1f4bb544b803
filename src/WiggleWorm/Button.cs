/*
 * A clickable sprite with a hover highlight: on entry an outline sprite is placed just behind and
 * around it and both grow by 5 percent, and releasing the left button plays a click sound. The
 * outline lives on the parent canvas and is hidden by parking it at X -1000, a value the enter
 * handler also checks to tell whether it is already shown.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using System.Windows.Controls.Primitives;
using Helper;


namespace WiggleWorm
{
    public class Button : Sprite
    {
        /// <summary>
        /// Created with a fixed 300 by 100 size, whatever size the button itself has.
        /// </summary>
        Sprite _outlinebutton = new Sprite (300,100, 850, 510, "images/buttonoutline.png");


        Sound _clicksound;

        public Button(int width, int height, int left, int top, string image, Canvas _parentcanvas)
            : base(width, height, left, top, image)
        {
            MouseEnter += new MouseEventHandler(Button_MouseEnter);
            MouseLeave += new MouseEventHandler(Button_MouseLeave);
            MouseLeftButtonUp+=new MouseButtonEventHandler(Button_MouseLeftButtonUp);

            _outlinebutton.MouseLeave += new MouseEventHandler(_outlinebutton_MouseLeave);
            _outlinebutton.MouseMove+=new MouseEventHandler(_outlinebutton_MouseMove);
           
            _outlinebutton.PosX = -1000;
            _outlinebutton.Cursor = Cursors.Hand;

            _parentcanvas.Children.Add(_outlinebutton);

           zIndex = 551;

          _clicksound = new Sound(@"sounds/click.mp3", _parentcanvas);

        }

        void Button_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _clicksound.Play();
        }

        public void HideOutline()
        {
            _outlinebutton.PosX = -1000;
            Scale(1, 1);
            _outlinebutton.Scale(1, 1);
        }

        void _outlinebutton_MouseMove(object sender, MouseEventArgs e)
        {
            // Moving over the shown outline calls the enter handler again, which does nothing
            // while the outline is not parked at -1000.
            Button_MouseEnter(sender, e);
        }

        void _outlinebutton_MouseLeave(object sender, MouseEventArgs e)
        {
            _outlinebutton.PosX = -1000;
            Scale(1, 1);
            _outlinebutton.Scale(1, 1);

        }

        void Button_MouseLeave(object sender, MouseEventArgs e)
        {
            // A pointer that leaves the button on to the outline behind it keeps the outline up;
            // the outline's own MouseLeave hides it later.
            Point p = e.GetPosition(_outlinebutton);
            if (p.X >= 0 && p.Y >= 0 && p.X <= _outlinebutton.GetWidth() && p.Y <= _outlinebutton.GetHeight()) return;
            _outlinebutton.PosX = -1000;
            Scale(1, 1);
            _outlinebutton.Scale(1, 1);
        }

        void Button_MouseEnter(object sender, MouseEventArgs e)
        {
            if (_outlinebutton.PosX == -1000)
            {
                _outlinebutton.zIndex = 550;
                // The offsets place the outline 12 pixels left of and 17 above the button, and
                // zIndex 550 keeps it under the button at 551.
                _outlinebutton.PosX = PosX-12;
                _outlinebutton.PosY = PosY-17;
                _outlinebutton.Scale(1.05, 1.05);

                Scale(1.05, 1.05);
            }
           
        }
    }
}
