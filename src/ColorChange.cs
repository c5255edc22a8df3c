/*
 * Converts a hue, saturation and value to an RGB colour using the six-sector HSV formula. Each
 * channel is clamped to the range 0 to 1.
 */
using UnityEngine;

[System.Serializable]
public class ColorChange : MonoBehaviour
{

	public static Color HSVToRGB (float H, float S, float V)
	{
		if (S == 0) {
			return new Color (V, V, V);
		} else if (V == 0) {
			return Color.black;
		} else {
			Color col = Color.black;
			float Hval = H * 6;
			int sel = Mathf.FloorToInt (Hval);
			float mod = Hval - sel;
			float v1 = V * (1 - S);
			float v2 = V * (1 - S * mod);
			float v3 = V * (1 - S * (1 - mod));

			// Hue in [0,1) gives sel 0 to 5, which maps to cases 1 to 6. Case 0 covers a slightly
			// negative hue, and case 7 covers a hue of exactly 1. Example: H = 0.5, S = 1, V = 1
			// gives sel 3, so case 4 yields (0,1,1), which is cyan.
			switch (sel + 1) {
			case 0:
				col.r = V;
				col.g = v1;
				col.b = v2;
				break;
			case 1:
				col.r = V;
				col.g = v3;
				col.b = v1;
				break;
			case 2:
				col.r = v2;
				col.g = V;
				col.b = v1;
				break;
			case 3:
				col.r = v1;
				col.g = V;
				col.b = v3;
				break;
			case 4:
				col.r = v1;
				col.g = v2;
				col.b = V;
				break;
			case 5:
				col.r = v3;
				col.g = v1;
				col.b = V;
				break;
			case 6:
				col.r = V;
				col.g = v1;
				col.b = v2;
				break;
			case 7:
				col.r = V;
				col.g = v3;
				col.b = v1;
				break;
			}

			col.r = Mathf.Clamp (col.r, 0.0f, 1.0f);
			col.g = Mathf.Clamp (col.g, 0.0f, 1.0f);
			col.b = Mathf.Clamp (col.b, 0.0f, 1.0f);
			return col;
		}
	}
}
