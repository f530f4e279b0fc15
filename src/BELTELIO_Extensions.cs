/*
 * Small helpers. The two SetAlpha overloads change only the alpha of a sprite's or UI graphic's
 * colour, leaving red, green and blue as they are. The list TryAdd skips items already present.
 * The vector helpers replace y, or rotate counter-clockwise by degrees.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BELTELIO
{
    /// <summary> 框架的小工具扩展 </summary>
    public static class BELTELIO_Extensions
    {
        /// <summary> 只改透明度，保留颜色 </summary>
        public static void SetAlpha(this SpriteRenderer sr, float alpha)
        {
            // Color is a struct, so the changed copy must be assigned back for the alpha to take
            // effect.
            Color c = sr.color;
            c.a = alpha;
            sr.color = c;
        }

        public static void SetAlpha(this Graphic graphic, float alpha)
        {
            Color c = graphic.color;
            c.a = alpha;
            graphic.color = c;
        }

        /// <summary> 列表里还没有时才加入，返回是否加入了 </summary>
        public static bool TryAdd<T>(this List<T> list, T item)
        {
            if (list.Contains(item)) return false;
            list.Add(item);
            return true;
        }
    }

    /// <summary> 二维向量的小工具 </summary>
    public static class VectorExts
    {
        public static Vector2 WithY(this Vector2 v, float y) => new Vector2(v.x, y);

        /// <summary> 返回逆时针转过 角度(度) 的向量 </summary>
        public static Vector2 Rotate(Vector2 v, float 角度)
        {
            float rad = 角度 * Mathf.Deg2Rad;
            float cos = Mathf.Cos(rad), sin = Mathf.Sin(rad);
            // This is the standard 2D rotation; for example, (1,0) turned by 90 gives (cos 90, sin
            // 90), about (0,1).
            return new Vector2(v.x * cos - v.y * sin, v.x * sin + v.y * cos);
        }

        /// <summary> 把向量本身逆时针转过 角度(度) </summary>
        public static void Rotate(ref this Vector2 v, float 角度) => v = Rotate(v, 角度);
    }
}
