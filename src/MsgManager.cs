using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one message at a time on screen for showTime seconds.
/// </summary>
public class MsgManager : MonoBehaviour
{
	public static MsgManager Instance { get { return _instance; } }
	private static MsgManager _instance;

	public Text txtMsg;
	public float showTime = 3f;
	private float _timer = 0f;

	void Awake()
	{
		_instance = this;
	}

	public void AddMsg(string msg)
	{
		// A new message replaces the shown one and gets the full time.
		txtMsg.text = msg;
		_timer = showTime;
	}

	void Update()
	{
		if (_timer > 0f)
		{
			_timer -= Time.deltaTime;
			if (_timer <= 0f) txtMsg.text = string.Empty;
		}
	}
}
