/*
 * Flickers a light: the multiplier eases toward its target and Perlin noise subtracts up to
 * intensityVariation, so the defaults at multiplier 1 give roughly 6 to 8.
 */
using UnityEngine;

public class PointLightBlink : MonoBehaviour {

	public float speed = 1f;
	public float baseIntensity = 8f;
	public float intensityVariation = 2f;

	public float intensityMultiplier;

	public float targetIntensityMultiplier = 1;

	void Update () {

		intensityMultiplier = Mathf.Lerp(intensityMultiplier, targetIntensityMultiplier, Time.deltaTime * 2);

		GetComponent<Light>().intensity = (baseIntensity * intensityMultiplier) - (intensityVariation * Mathf.PerlinNoise(0.5f, Time.time * speed));
	}
}
