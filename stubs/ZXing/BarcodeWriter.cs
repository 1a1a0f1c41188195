// Stand-in for ZXing's Unity-only BarcodeWriter (zxing.unity.dll): the ZXing.Net package encodes, this renders to Color32 pixels.
using UnityEngine;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing
{
    public class BarcodeWriter : BarcodeWriter<Color32[]>
    {
        public BarcodeWriter()
        {
            Renderer = new Color32Renderer();
        }
    }

    // Black/white pixels, rows from the bottom up as Texture2D.SetPixels32 expects.
    public class Color32Renderer : IBarcodeRenderer<Color32[]>
    {
        public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content)
        {
            return Render(matrix, format, content, null);
        }

        public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
        {
            int w = matrix.Width;
            int h = matrix.Height;
            Color32[] pixels = new Color32[w * h];
            Color32 black = new Color32(0, 0, 0, 255);
            Color32 white = new Color32(255, 255, 255, 255);
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    pixels[(h - 1 - y) * w + x] = matrix[x, y] ? black : white;
                }
            }
            return pixels;
        }
    }
}
