/*
 * Drives sky lighting each frame from the shared day time. A sine of the time sets the shader
 * binder values, the night light strength and the ambient intensity. The sun turns once per day,
 * and the ambient color blends between neighboring entries.
 */
using UnityEngine;

public class SkyController : MonoBehaviour {
	
	private float dayTime;
	private float sunHi() {
		if (dayTime < 0.5f) {
			return 1f - Mathf.Abs(dayTime - 0.25f) / 0.25f;
		}
		return -(1f - Mathf.Abs(dayTime - 0.75f) / 0.25f);
	}
	
	public Color[] ambientColors;
	
	private Color getAmbientColor() {
		int colorsCount = ambientColors.Length;
		// With four colors at time 0.8: i = 3, j wraps to 0, and the blend factor is 0.2.
		int i = (int)(dayTime * colorsCount);
		i %= ambientColors.Length;
		int j = (i + 1) % ambientColors.Length;
		float x = dayTime * colorsCount - i;
		return Color.Lerp(ambientColors[i], ambientColors[j], x);
	}
	
	public Transform sun;
	
	public ShaderParameterBinder[] binders;
	public ShaderParameterBinder night;
	
	private void Update() {
		dayTime = DayTimeController.self.time;
		
		// get fake sun high
		float hi = Mathf.Sin(dayTime * 2 * Mathf.PI);
		
		// fix exceeding day time
		if (dayTime >= 1) {
			dayTime = dayTime - Mathf.Floor(dayTime);
		}
		
		if (binders != null) {
			foreach (var b in binders) {
				b.Value = 0.4f * hi;
			}
		}
		
		// change night light factor
		if (night) {
			night.Value = Mathf.Max(0f, 0.7f - hi * 2);
		}
		// change sun position around the day
		if (sun != null) {
			sun.localRotation = Quaternion.Euler(
				0,
				360 * dayTime + 180,
				0);
		}
		
		// get ambient light
		RenderSettings.ambientLight = getAmbientColor();
		RenderSettings.ambientIntensity = 0.8f + 0.3f * hi;
	}
}
