using UnityEngine;
using System.Collections;
using System.Xml;

public class ServerTime : MonoBehaviour
{
	// Access the server time on a website's XML file
	// As that simple!
	const string SERVER_TIME_SERVICE = "http://mobile.gamestudio.example/ultimate/server-time";

	// Instantiate this component globally so that other scipts can access it
	public static ServerTime instance;

	// This variable is used to make sure other scripts only capture the server
	// time once it's available
	[HideInInspector]
	public CONNECTION_STATE conState;

	// Prepare the variable that will store the data
	[HideInInspector]
	public int serverTime;
	
	private void Awake()
	{
		// Sets up the instance for the whole script
		if (instance)
		{
			print("Only one instance of the ServerTime script in a scene is allowed");
		} else {
			instance = this;
		}
	}

	/// <summary>
	/// Coroutine: conState stays PENDING until the request finishes, so callers should wait for
	/// SUCCESS or FAILED before reading serverTime.
	/// </summary>
	public IEnumerator askForTime()
	{
		conState = CONNECTION_STATE.PENDING;
		WWW www = new WWW(SERVER_TIME_SERVICE);
		yield return www;

		if (string.IsNullOrEmpty(www.error))
		{			
			// Read serverTime.xml
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, external entities and DTDs referenced by the response are not
			// fetched.
			xmlDoc.XmlResolver = null;
			try
			{
				xmlDoc.LoadXml(www.text);
				XmlNode XMLDataNode = xmlDoc.SelectSingleNode("serverTime");
				// Expects a root element named serverTime holding an integer. Malformed XML, a
				// missing node or non-numeric text counts as a failed request.
				serverTime = int.Parse(XMLDataNode.InnerText);
				
				conState = CONNECTION_STATE.SUCCESS;
			}
			catch (System.Exception e)
			{
				Debug.Log("ERROR server time: " + e.Message);
				conState = CONNECTION_STATE.FAILED;
			}
		}
		else
		{
			Debug.Log("ERROR server time: " + www.error);
			conState = CONNECTION_STATE.FAILED;
		}
	}
}
