/*
 * Holds an RGB color as three bytes and converts it between a byte array, a packed integer,
 * comma-separated "r,g,b" text and a "0x" hex string. Every constructor and getter works on the
 * same three fields, so a color read in one form can be written out in another. No alpha value is
 * ever stored, so converting through the packed integer always drops it.
 */
using System;
using System.Text;
using System.ComponentModel;

namespace commComponents.ModColorDialog
{
    [TypeConverter(typeof(MyColorConverter))]
    public class MyColor
    {
        byte _Red;
        public byte Red
        {
            get { return _Red; }
            set { _Red = value; }
        }

        byte _Green;
        public byte Green
        {
            get { return _Green; }
            set { _Green = value; }
        }

        byte _Blue;
        public byte Blue
        {
            get { return _Blue; }
            set { _Blue = value; }
        }

        public MyColor()
        {
            _Red = 0;
            _Green = 0;
            _Blue = 0;
        }

        public MyColor(byte red, byte green, byte blue)
        {
            _Red = red;
            _Green = green;
            _Blue = blue;
        }

        public MyColor(byte[] rgb)
        {
            if (rgb.Length != 3) throw new Exception("Array must have a length of 3.");

            _Red = rgb[0];
            _Green = rgb[1];
            _Blue = rgb[2];
        }

        /// <summary>
        /// Reads the low three bytes of the integer. BitConverter follows machine byte order, so on
        /// a little-endian machine 0x00FF8040 gives bytes [0x40,0x80,0xFF,0x00], which yield red
        /// 255, green 128 and blue 64. The top byte is ignored.
        /// </summary>
        public MyColor(int argb)
        {
            byte[] bits = BitConverter.GetBytes(argb);
            _Red = bits[2];
            _Green = bits[1];
            _Blue = bits[0];
        }

        /// <summary>
        /// Expects exactly three comma-separated parts, such as "255,128,64". Convert.ToByte throws
        /// on a part that is not a number or lies outside 0 to 255.
        /// </summary>
        public MyColor(string rgb)
        {
            string[] colors = rgb.Split(",".ToCharArray());
            if (colors.Length != 3) throw new Exception("Array must have a length of 3.");

            _Red = Convert.ToByte(colors[0]);
            _Green = Convert.ToByte(colors[1]);
            _Blue = Convert.ToByte(colors[2]);
        }

        /// <summary>
        /// Declared with new rather than override, so the "r,g,b" text comes back only when this is
        /// called through a MyColor-typed reference.
        /// </summary>
        public new string ToString()
        {
            return string.Format("{0},{1},{2}", _Red, _Green, _Blue);
        }

        public byte[] GetRGB()
        {
            return new byte[3] { _Red, _Green, _Blue };
        }

        /// <summary>
        /// Packs the colors as the inverse of the int constructor and leaves the top byte zero, so
        /// (255,128,64) gives 0x00FF8040, which is 16744512.
        /// </summary>
        public int GetARGB()
        {
            byte[] bits = new byte[4];
            bits[0] = _Blue;
            bits[1] = _Green;
            bits[2] = _Red;

            return BitConverter.ToInt32(bits, 0);
        }

        /// <summary>
        /// Writes lowercase hex without zero padding, so (255,128,64) gives "0xff8040" and
        /// (0,0,255) gives "0xff".
        /// </summary>
        public string GetIntRGB()
        {
            long intCol = ((long)_Red << 16);
            intCol += ((long)_Green << 8);
            intCol += _Blue;
            return ("0x" + intCol.ToString("x"));

        }

    }
}
