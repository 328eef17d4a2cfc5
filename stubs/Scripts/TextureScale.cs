// Stand-in for the community TextureScale script: resamples a texture's pixels to a new size.
using UnityEngine;

public static class TextureScale
{
    public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
    {
        int w = tex.width, h = tex.height;
        Color[] src = tex.GetPixels();
        Color[] dst = new Color[newWidth * newHeight];
        if (w > 0 && h > 0)
        {
            // Spreads the samples by (w-1)/(newWidth-1), so the last column lands on the source
            // edge; the community script uses (w-1)/newWidth.
            float xRatio = newWidth > 1 ? (w - 1f) / (newWidth - 1f) : 0f;
            float yRatio = newHeight > 1 ? (h - 1f) / (newHeight - 1f) : 0f;
            for (int y = 0; y < newHeight; y++)
            {
                float fy = y * yRatio;
                int y0 = (int)fy, y1 = Mathf.Min(y0 + 1, h - 1);
                for (int x = 0; x < newWidth; x++)
                {
                    float fx = x * xRatio;
                    int x0 = (int)fx, x1 = Mathf.Min(x0 + 1, w - 1);
                    Color top = Color.Lerp(src[y0 * w + x0], src[y0 * w + x1], fx - x0);
                    Color bottom = Color.Lerp(src[y1 * w + x0], src[y1 * w + x1], fx - x0);
                    dst[y * newWidth + x] = Color.Lerp(top, bottom, fy - y0);
                }
            }
        }
        tex.Resize(newWidth, newHeight);
        tex.SetPixels(dst);
        tex.Apply();
    }
}
