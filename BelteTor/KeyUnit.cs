/*
 * Value type describing one key as drawn on screen: its id, value and label, plus a path string, a
 * list of position points, or both.
 */
using System.Windows;
using System.Windows.Media;

namespace BelteTor
{
    public struct KeyUnit
    {
        public KeyUnit(byte id, byte value, string keyString, params Point[] points)
        {
            Id = id;
            Value = value;
            KeyString = keyString;
            PathData = "";
            PositionPoints = new PointCollection();
            foreach (Point point in points)
            {
                PositionPoints.Add(point);
            }
        }

        /// <summary>
        /// Copies the points into a fresh PointCollection; the struct holds only a reference to it,
        /// so copies of one KeyUnit share that collection.
        /// </summary>
        public KeyUnit(byte id, byte value, string keyString, string pathData, params Point[] points)
        {
            Id = id;
            Value = value;
            KeyString = keyString;
            PathData = pathData;
            PositionPoints = new PointCollection();
            foreach (Point point in points)
            {
                PositionPoints.Add(point);
            }
        }

        /// <summary>
        /// Leaves PositionPoints null, unlike the other two constructors, so code that reads it
        /// must check for null before iterating.
        /// </summary>
        public KeyUnit(byte id, byte value, string keyString, string pathData)
        {
            Id = id;
            Value = value;
            KeyString = keyString;
            PathData = pathData;
            PositionPoints = null;
        }

        public byte Id;

        public string KeyString;

        public string PathData;

        public PointCollection PositionPoints;

        public byte Value;
    }
}
