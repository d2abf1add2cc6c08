/*
 * Goal trigger: the banner ad is shown at start, and when an object named "ball" enters, VarGol is
 * set and crowd and voice clips play. On a live shot, not a slow-motion replay, the goal is
 * counted once, the new total is written into the gol element of Config.xml in persistent data,
 * and the banner is swapped for an interstitial.
 */
using UnityEngine;
using System.IO;
using System.Xml;

public class Gol : MonoBehaviour {

	public admobScript admob;
	public AudioClip GolVoice;
	public AudioClip GolGrowd;
	public bool VarGol;
	private bool GolAdded;
	// Use this for initialization
	void Start () {
		admob.ShowBanner();

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) 
	{
		if (other.name == "ball")
        {
            Debug.Log ("GOOOOOOOOOOOOL");
			// GolAdded stops one shot from counting twice if the ball re-enters, and replays never
			// add to the count.
			if ((GlobalScript.G_SlowMotion == false) && (GolAdded == false))
            {
				Debug.Log ("Ball End Position" + other.transform.position);
				GlobalScript.G_Gol++;
				StoreGolinDataSource();
				GolAdded = true;
				ShowInterstitial();
			}
			
			VarGol = true;
			audio.PlayOneShot (GolGrowd);
			audio.PlayOneShot (GolVoice);
		}
	}

    private void ShowInterstitial()
    {
		admob.ShowInterstitial();
		admob.HideBanner();
	}

    void restart()
    {
        Application.LoadLevel(Application.loadedLevelName);
    }

    void StoreGolinDataSource()
	{
		string XMLText;
		// Config.xml must already exist in persistentDataPath, or File.OpenText throws before
		// anything is saved.
		StreamReader fileReader = File.OpenText(System.IO.Path.Combine(Application.persistentDataPath, "Config.xml"));
		XMLText = fileReader.ReadToEnd();
		fileReader.Close();
		
		string XMLPath = System.IO.Path.Combine(Application.persistentDataPath, "Config.xml");
		
		XmlDocument XMLDoc = new XmlDocument();
		XMLDoc.XmlResolver = null;
		XMLDoc.LoadXml(XMLText);
		
		// Every gol element anywhere in the document receives the current total, and the file is
		// saved after each one.
		foreach (XmlElement FirstLevelNode in XMLDoc.SelectNodes("//gol"))
		{
			if (FirstLevelNode.Name == "gol")
			{
				FirstLevelNode.InnerText = GlobalScript.G_Gol.ToString();
				XMLDoc.Save(XMLPath);
				Debug.Log("Gol Saved");
			}
			
		}
	}
}
