/*
 * On each left-button release, reads the mask camera's render texture and counts fully transparent
 * pixels; once enough of it is painted, it hides its own renderer and shows the sibling
 * Shapes_Pentagon, and the static limit stops further checks until the object is re-enabled.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;


public class ColorCheck : MonoBehaviour
{
	public static bool limit;
	public Camera MaskCamera;
	public Material NormalMaterial;
	public Material MaskMaterial;
	public float ColorPercentage;
	private Texture2D texture;

	private void OnEnable()
	{
		limit = false;
	}


	void Start ()
	{
	}

	void Update ()
	{
		try
		{
			if (limit)
			{
				return;
			}

			if (Input.GetMouseButtonUp(0))
			{
				ColorCheckThread();
			}
		}
		catch (Exception e)
		{
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString() );
		}
	}

	void ColorCheckThread()
	{
		try
		{
			RenderTexture tex = MaskCamera.targetTexture;
			// ReadPixels copies from the active render texture, so that texture must be set active
			// first.
			RenderTexture.active = tex;

			// read all pixels
			texture = new Texture2D(Screen.width, Screen.height);
			texture.ReadPixels(new Rect(0, 0, tex.width, tex.height), 0, 0);
			texture.Apply();

			// aobj stands for alpha zero objects
			List<Color> aobj = texture.GetPixels(0, 0, texture.width, texture.height).Where(x => x.a == 0).ToList();
			Destroy(texture);
			// For a 100x100 texture and ColorPercentage 80, fewer than 2000 transparent pixels
			// counts as done.
			if (aobj.Count < (tex.width * tex.height * (1f - ColorPercentage / 100f)))
			{
				// check for object is greater than certain percentage which is defined by user over main camera
				gameObject.GetComponent<MeshRenderer>().enabled = false;
				gameObject.transform.parent.FindChild("Shapes_Pentagon").gameObject.SetActive(true);
				renderer.enabled = false;
				limit = true;
				return;
			}
		}
		catch (Exception e)
		{
			ExceptionReport.ShowAlert(e.ToString(),e.Message.ToString() );
		}
	}
}
