/*
 * Runs a timed transition by driving the "_Cutoff" float on targetRender's material, then invokes
 * a callback. FadeOut and FadeIn only pick the direction and call TimerSetup, which shows the
 * renderer, records the end time and enables this component so Update runs. Once the end time
 * passes, Update keeps or hides the renderer, disables itself and calls the callback. Awake keeps
 * one instance across scene loads.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(Camera))]
public class FadeCamera : SingletonMonoBehaviour<FadeCamera>
{
	public MeshRenderer targetRender;
	float goalTime;
	float time;
	Material material;
	Action action;
	bool isRenderer = false;
	static readonly string cutoff = "_Cutoff";
	static readonly string mainTex = "_MainTex";
	static readonly string maskTex = "_MaskTex";
	bool fadein = true;

	protected void Awake()
	{
		if (CheckInstance()) {
			DontDestroyOnLoad (gameObject);
			material = targetRender.material;
		} else {
			Destroy (gameObject);
		}
	}

	void OnEnable()
    {
        camera.enabled = true;
    }

	void OnDisable()
	{
        if (!fadein)
        {
            camera.enabled = false;
        }
	}

	void Update()
	{
		// When finished, the renderer stays visible only when fadein is true, which FadeOut sets.
		if(goalTime < Time.time)
		{
			targetRender.gameObject.SetActive(fadein);
			enabled = false;
			if(action != null)
				action();

		}
		float t = goalTime - Time.time;

		if(fadein)
		{
			// Cutoff falls from 1 to -1: with time 2, t=2 gives 1, t=1 gives 0 and t=0 gives -1.
			float cutoff = ((t / time) * 2f) - 1f;

			material.SetFloat(FadeCamera.cutoff, cutoff);
		}
		else
		{
			// This is the mirror: with time 2, t=2 gives -1 and t=0 gives 1.
			float cutoff = 2f - ((t / time) * 2f) - 1f;

			material.SetFloat(FadeCamera.cutoff, cutoff);
		}
		if(!isRenderer)
		{
			Transform trans = transform.FindChild("fadein effect");
			if(trans)
			{
				trans.GetComponent<MeshRenderer>().enabled = true;
			}
			isRenderer = true;
		}
	}

	public bool fading
	{
		get
		{
			return goalTime > Time.time;
		}
	}

	public void UpdateTexture(Texture texture)
	{
		material.SetTexture (mainTex, texture);
	}

	public void UpdateMaskTexture(Texture texture)
	{
		material.SetTexture (FadeCamera.maskTex, texture);
	}

	public void FadeOut (float requestTime, Action act)
	{
		fadein = true;
		TimerSetup (requestTime, act);
	}

	public void FadeIn (float requestTime, Action act)
	{
		fadein = false;
		TimerSetup (requestTime, act);
	}

	private void TimerSetup(float requestTime, Action act)
	{
		targetRender.gameObject.SetActive(true);
		action = act;
		time = requestTime;
		goalTime = Time.time + time;
		enabled = true;
	}
}
