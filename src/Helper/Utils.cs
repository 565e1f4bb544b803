/*
 * Static helpers for random integers, the distance between points, and pulling a tag's text out of
 * an XML string by plain substring search.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Browser;

namespace Helper
{
  public static class Utils
    {
      static Random random = new Random(unchecked((int)DateTime.Now.Ticks));

      public static int RandomNumber(int min, int max)
      {
          // Next excludes its upper bound, so max + 1 makes max reachable: RandomNumber(1,6)
          // returns 1 to 6.
          return random.Next(min, max + 1);

      }
      public static double GetDistance(Point point1, Point point2)
      {
          double xDiff = point2.X - point1.X;
          double yDiff = point2.Y - point1.Y;
          return Math.Sqrt(xDiff * xDiff + yDiff * yDiff);
      }
      /// <summary>
      /// Consumes its input. For "&lt;ID&gt;3&lt;/ID&gt;&lt;LevelName&gt;A&lt;/LevelName&gt;" it
      /// returns "3" and leaves xml starting at "&lt;/ID&gt;". A missing opening tag returns ""
      /// with xml unchanged; a missing closing tag throws.
      /// </summary>
      public static string ParseXMLValueByName(ref string xml, string name)
      {
          string val = "";
          if (xml.IndexOf("<" + name + ">") == -1) return val;
          xml = xml.Substring(xml.IndexOf("<" + name + ">"));
          val = xml.Substring(0, xml.IndexOf("</" + name + ">"));
          val = val.Replace("<" + name + ">", "");
          xml = xml.Substring(xml.IndexOf("</" + name + ">"));

          return val;
      }
        /// <summary>
        /// Same parse, but the caller's string is not shortened.
        /// </summary>
        public static string ParseFirstXMLValueByName(string xml, string name)
      {
          string val = "";
          if (xml.IndexOf("<" + name + ">") == -1) return val;
          xml = xml.Substring(xml.IndexOf("<" + name + ">"));
          val = xml.Substring(0, xml.IndexOf("</" + name + ">"));
          val = val.Replace("<" + name + ">", "");

          return val;
      }


    }
}
