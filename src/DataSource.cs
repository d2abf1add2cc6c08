/*
 * Creates or reads a persisted Config.xml when the object starts. If the file is absent, the
 * default XML from GlobalScript.G_ConfigXML is saved there and nothing is loaded, so
 * GlobalScript.G_Gol keeps its current value. Otherwise the file is parsed and G_Gol is set from
 * its gol element.
 */
using UnityEngine;
using System.Xml;
using System.IO;

public class DataSource : MonoBehaviour
{

    FileInfo ConfigFile;
    string Configdata;
    // Use this for initialization
    void Start()
    {
        ConfigFile = new FileInfo(Path.Combine(Application.persistentDataPath, "Config.xml"));
        CreateConfigFile();
    }

    // Update is called once per frame
    void Update()
    {

    }


    void CreateConfigFile()
    {

        if (!ConfigFile.Exists)
        {

            var theXMLdata = new XmlDocument();
            string filepath = Path.Combine(Application.persistentDataPath, "Config.xml");

            theXMLdata.LoadXml(GlobalScript.G_ConfigXML);
            theXMLdata.Save(filepath);
        }
        else
        {

            LoadConfigFile();

          
        }

                     
    }


    void LoadConfigFile()
    {

        var configfile = File.OpenText(Path.Combine(Application.persistentDataPath, "Config.xml"));

        Configdata = configfile.ReadToEnd();
        configfile.Close();

        var xmldata = new XmlDocument();
        // Null resolver stops external entities and DTDs from being fetched.
        xmldata.XmlResolver = null;
        xmldata.LoadXml(Configdata);

        foreach (XmlElement Config in xmldata.SelectNodes("//config"))
        {

            // Searches the whole document, not just this config, so the last gol wins. int.Parse
            // throws on non-integer text.
            foreach (XmlElement Gol in xmldata.SelectNodes("//gol"))
            {
                GlobalScript.G_Gol = int.Parse(Gol.InnerText);
                Debug.Log("Gol loaded " + GlobalScript.G_Gol);

            }


        }
        
    }

}
