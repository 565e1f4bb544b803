/*
 * A sprite that, after a per-crow delay, flies leftward across the canvas while cycling frames
 * 6.png to 10.png, advanced by one DoFly call per tick.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace BallBounce
{
    public class Crow : Helper.Sprite
    {
        public bool IsFlying = false;
        public bool TookOff = false;
        public int FlyDelay = 0;

        private int _animateindex = 6;
        private int _tickcount = 0;
        private double _flyspeed=0;

        public Crow(int left, int top)
            : base(100,120,left,top, "images/6.png")
        {
            // A draw of 9 gives scale 0.09 and a speed of 0.9 pixels per tick; the negative X
            // scale mirrors the image.
            double randscale = Helper.Utils.RandomNumber(8,10)*0.01;

            _flyspeed = randscale * 10;
            Scale(-randscale, randscale);
        }

        public void DoFly()
        {
            _tickcount++;
            if (_tickcount < FlyDelay) return;
            // Wrapping back to 6 once the index passes 10 loops the frames.
            if(_animateindex >= 11) _animateindex = 6;

            // The frame and its index change only every third tick, so the frames show in order.
            if (_tickcount % 3 == 0)
            {

                SetImage("images/" + _animateindex.ToString() + ".png");

                _animateindex++;
            }
           
            PosX -= _flyspeed;

        }
    }
}
