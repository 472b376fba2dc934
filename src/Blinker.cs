/*
 * Fades this object's Image alpha up and down each frame by Step. Step reverses whenever alpha
 * leaves 0 to 1. It runs only while the component is enabled.
 */
using UnityEngine.Assertions;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.VR.WSA;


/// <summary>
/// 点滅させる
/// </summary>
[RequireComponent(typeof (Image))]
public class Blinker : MonoBehaviour {
	
	Image _image;
	//専らフェードに使っているのですが、一応
	public float Step = 0.01f;
	bool _canBlink;

	void Awake () 
	{
		_image = GetComponent<Image>();
	}
	
	void OnEnable()
	{
		_canBlink = true;
	}
	
	void OnDisable()
	{
		_canBlink = false;
	}
	
	void Update()
	{
		if (!_canBlink)
			return;
		var c = _image.color.a;
		// Once alpha overshoots, the sign of Step flips so the next frame moves it back; e.g.
		// alpha 1.005 with Step 0.01 turns Step to -0.01, giving 0.995.
		if (c < 0 || c > 1)
		{
			Step *= -1;
		}
		
		_image.color = new Color(255, 255, 255, c+Step);
	}
}
