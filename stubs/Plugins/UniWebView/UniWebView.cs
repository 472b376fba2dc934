// Stand-in for the UniWebView plug-in (a native web view): Load reads the page through WWW and raises
// OnLoadBegin, then OnLoadComplete with the result, on later frames; Show and Hide are logged.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum UniWebViewTransitionEdge { None }

public enum UniWebViewOrientation { }

public class UniWebViewEdgeInsets
{
	public int top, left, bottom, right;

	public UniWebViewEdgeInsets(int top, int left, int bottom, int right)
	{
		this.top = top;
		this.left = left;
		this.bottom = bottom;
		this.right = right;
	}
}

public static class UniWebViewHelper
{
	public static int screenWidth { get { return Screen.width; } }

	public static int screenHeight { get { return Screen.height; } }
}

/// <summary>A message from the page: uniwebview://path?key=value&amp;...</summary>
public class UniWebViewMessage
{
	public string path { get; private set; }

	public Dictionary<string, string> args { get; private set; }

	public UniWebViewMessage(string rawMessage)
	{
		var uri = new Uri(rawMessage);
		path = uri.Host;
		args = uri.Query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
			.Select(pair => pair.Split(new[] { '=' }, 2))
			.ToDictionary(pair => Uri.UnescapeDataString(pair[0]), pair => pair.Length > 1 ? Uri.UnescapeDataString(pair[1]) : string.Empty);
	}
}

public class UniWebView : MonoBehaviour
{
	public delegate void LoadBeginDelegate(UniWebView webView, string loadingUrl);

	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);

	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);

	public event LoadBeginDelegate OnLoadBegin;

	public event LoadCompleteDelegate OnLoadComplete;

	public event ReceivedMessageDelegate OnReceivedMessage;

	bool loadAsked, stopped;
	WWW page;

	public string url { get; set; }

	public bool backButtonEnable { get; set; }

	public UniWebViewEdgeInsets insets { get; set; }

	public void Load()
	{
		loadAsked = true;
		stopped = false;
	}

	public void Load(string url)
	{
		this.url = url;
		Load();
	}

	/// <summary>Drops the page being loaded: no OnLoadComplete comes for it.</summary>
	public void Stop()
	{
		stopped = true;
		loadAsked = false;
		page = null;
	}

	public void Show(bool fade, UniWebViewTransitionEdge edge, float duration, Action finished = null)
	{
		Debug.Log("UniWebView: show " + url);
		if (finished != null) finished();
	}

	public void Hide(bool fade, UniWebViewTransitionEdge edge, float duration, Action finished = null)
	{
		Debug.Log("UniWebView: hide " + url);
		if (finished != null) finished();
	}

	public void SetBackgroundColor(Color color) { }

	public void SetShowSpinnerWhenLoading(bool show) { }

	/// <summary>Stand-in only: what the page would send by opening a uniwebview:// link.</summary>
	public void ReceiveMessage(string rawMessage)
	{
		if (OnReceivedMessage != null) OnReceivedMessage(this, new UniWebViewMessage(rawMessage));
	}

	void Update()
	{
		if (loadAsked)
		{
			loadAsked = false;
			if (OnLoadBegin != null) OnLoadBegin(this, url);
			// a handler may have stopped the load, or asked for another one
			if (!stopped && !loadAsked) page = new WWW(url);
		}
		else if (page != null && page.isDone)
		{
			var done = page;
			page = null;
			if (OnLoadComplete != null) OnLoadComplete(this, done.error == null, done.error);
		}
	}
}
