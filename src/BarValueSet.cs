/*
 * Links a BarMove bar's x scale to a saved PlayerPrefs setting under the key Prefs. Awake sizes
 * and places the bar from the stored value, and Update turns the scale back into Value, saves it
 * and optionally shows it on a TextMesh.
 */
using UnityEngine;

[System.Serializable]
public class BarValueSet : MonoBehaviour {

	public BarMove Bar;
	public float Value;
	public float MinValue, MaxValue = 1f;
	public string Prefs;
	public TextMesh Indicator;
	public float IndicatorBuff = 1f;
	public string IndicatorSt;

	public void Awake() {
		var scale = transform.localScale;
		// Falls back to Value if nothing is stored. With MinValue 10, MaxValue 90 and a stored 55,
		// the scale is 0.5.
		scale.x = (PlayerPrefs.GetFloat(Prefs, Value) - MinValue) / MaxValue;
		transform.localScale = scale;
		
		var position = transform.localPosition;
		position.x = Bar.Offset + transform.localScale.x * 5;
		transform.localPosition = position;
	}

	public void Update() {
		// Inverse of the Awake mapping: scale 0.5 with MinValue 10 and MaxValue 90 gives 55 again.
		Value = transform.localScale.x * MaxValue + MinValue;
		PlayerPrefs.SetFloat(Prefs, Value);

		if(Indicator != null)
			Indicator.text = (Value * IndicatorBuff).ToString("0") + IndicatorSt;
	}

	public void Main() {

	}
}
