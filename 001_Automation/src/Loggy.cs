/*
 * Provides a singleton rich-text logger for Unity. Each message is tagged with an owner, and only
 * owners registered as active are printed, with a colored prefix before a grey, yellow or red
 * body. Awake must run first, because it creates the owner list and the file map, adds the
 * built-in default owner and activates one owner from the inspector-configured availableOwners.
 * The log and file methods carry Conditional attributes, so calls to them, arguments included, are
 * compiled out unless UNITY_EDITOR or MIT_DEBUG is defined. File output appends timestamped lines
 * under Application.persistentDataPath, and the file is chosen by key from a map that starts with
 * a "default" entry.
 */
using UnityEngine;

public class Loggy : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it stays null before any Awake runs; if several Loggy components wake, the
    /// last one overwrites it.
    /// </summary>
    protected static Loggy instance = null;
    public static Loggy Instance { get { return instance; } }
    public enum Owners {
        Default,
        Piana,
        Talmacel,
        Bozzo,
        Pellegrino,
        Murdaca,
        Crivello,
        Romagnoli,
        Mori,
        Doria
    };
    /// <summary>
    /// Serializable so that availableOwners entries can be edited in the inspector; an owner's
    /// prefix and prefixColor style every line that owner logs.
    /// </summary>
    [System.Serializable]
    public class LogOwner
    {
        public Owners owner;
        public string prefix;
        public Color prefixColor;
    }

    private const string infoColor = "grey";
    private const string warningColor = "yellow";
    private const string errorColor = "red";

    // Serialized members
    public System.Collections.Generic.List<LogOwner> availableOwners;
    /// <summary>
    /// Holds the owners whose messages are printed; lookups take the first match, so registering an
    /// owner twice adds a duplicate entry that is never reached.
    /// </summary>
    private System.Collections.Generic.List<LogOwner> activeOwners;
    /// <summary>
    /// Maps a caller-chosen key to a file name without extension; the one-argument LogToFile reads
    /// the "default" key.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, string> filesDict;

    void Awake()
    {
        instance = this;
        filesDict = new System.Collections.Generic.Dictionary<string, string>();
        //default filePath
        filesDict.Add("default", "LoggyFile");
        activeOwners = new System.Collections.Generic.List<LogOwner>();
        //default must always be there
        this.RegisterDefaultOwner();
        //for Sprint 1 we just want to log out on this channel
        this.RegisterOwner(Loggy.Owners.Pellegrino);
    }

    public void RegisterDefaultOwner()
    {
        LogOwner defaultOwner = new LogOwner();
        defaultOwner.owner = Owners.Default;
        defaultOwner.prefix = "Loggy default:";
        defaultOwner.prefixColor = Color.white;
        // Built in code rather than looked up, so Default is active even when availableOwners has
        // no entry for it.
        activeOwners.Add(defaultOwner);
    }

    public void RegisterOwner(Loggy.Owners name)
    {
        // Only owners configured in availableOwners can be activated; an unknown owner is reported
        // and nothing is added.
        LogOwner newOwner = availableOwners.Find(logOwner => logOwner.owner == name);
        if (newOwner != null)
        {
            activeOwners.Add(newOwner);
        }
        else {
            Debug.LogError("Loggy - owner " + name  + " is not defined in Loggy component");
        }
        
    }
    //add file to log on
    public void AddFileToLog(string key, string fileName)
    {
        // Dictionary.Add throws if the key already exists, including "default", so each key can be
        // added only once.
        filesDict.Add(key, fileName);
    }
    //log on a file
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    [System.Diagnostics.Conditional("MIT_DEBUG")]
    public void LogToFile(string message)
    {
        string day = System.DateTime.Now.ToShortDateString();
        string time = System.DateTime.Now.ToShortTimeString();
        // With the default entry this resolves to persistentDataPath/LoggyFile.txt; the date and
        // time use the current culture's short formats.
        string filePath = UnityEngine.Application.persistentDataPath + "/" + filesDict["default"] + ".txt";
        System.IO.File.AppendAllText(filePath, day + " " + time + " - " + message + "\n");
    }
    //log on a file
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    [System.Diagnostics.Conditional("MIT_DEBUG")]
    public void LogToFile(string fileName,string message)
    {
        // The argument is a map key, not a file name: after AddFileToLog("net", "NetLog"),
        // LogToFile("net", "x") appends to persistentDataPath/NetLog.txt, while an unknown key
        // only logs an error.
        if (filesDict.ContainsKey(fileName))
        {
            string day = System.DateTime.Now.ToShortDateString();
            string time = System.DateTime.Now.ToShortTimeString();
            string filePath = UnityEngine.Application.persistentDataPath + "/" + filesDict[fileName] + ".txt";
            System.IO.File.AppendAllText(filePath, day + " " + time + " - " + message + "\n");
        }
        else
        {
            Debug.LogError("Loggy - file " + fileName+" doesn't exists");
        }
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    [System.Diagnostics.Conditional("MIT_DEBUG")]
    public void Info(Loggy.Owners msgOwner,object message)
    {
        // Messages from owners that were never activated are dropped silently.
        LogOwner owner = activeOwners.Find(logOwner => logOwner.owner == msgOwner);
        if (owner != null)
        {
            // ToHtmlStringRGB gives six hex digits without alpha, so white becomes #FFFFFF for the
            // rich-text color tag.
            string colorHex = "#"+ UnityEngine.ColorUtility.ToHtmlStringRGB(owner.prefixColor);
            Debug.Log("<color=" + colorHex + ">" + owner.prefix + " </color><color=grey>"+message+"</color>");
        }
    }
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    [System.Diagnostics.Conditional("MIT_DEBUG")]
    public void Info(Loggy.Owners msgOwner,object message, Object context)
    {
        LogOwner owner = activeOwners.Find(logOwner => logOwner.owner == msgOwner);
        if (owner != null)
        {
            string colorHex = "#" + UnityEngine.ColorUtility.ToHtmlStringRGB(owner.prefixColor);
            // The context object is passed so that selecting the console entry highlights that
            // object.
            Debug.Log("<color=" + colorHex + ">" + owner.prefix + " </color><color=grey>"+message+"</color>",context);
        }
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    [System.Diagnostics.Conditional("MIT_DEBUG")]
    public void Warning(Loggy.Owners msgOwner,object message)
    {
        LogOwner owner = activeOwners.Find(logOwner => logOwner.owner == msgOwner);
        if (owner != null)
        {
            string colorHex = "#" + UnityEngine.ColorUtility.ToHtmlStringRGB(owner.prefixColor);
            // Sent through Debug.Log like Info; only the yellow body color sets it apart.
            Debug.Log("<color="+colorHex+">"+ owner.prefix+" </color><color="+warningColor+">"+message+"</color>");
        }
    }
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    [System.Diagnostics.Conditional("MIT_DEBUG")]
    public void Warning(Loggy.Owners msgOwner,object message, Object context)
    {
        LogOwner owner = activeOwners.Find(logOwner => logOwner.owner == msgOwner);
        if (owner != null)
        {
            string colorHex = "#" + UnityEngine.ColorUtility.ToHtmlStringRGB(owner.prefixColor);
            Debug.Log("<color=" + colorHex + ">" + owner.prefix + " </color><color=" + warningColor + ">" + message + "</color>",context);
        }
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    [System.Diagnostics.Conditional("MIT_DEBUG")]
    public void Error(Loggy.Owners msgOwner,object message)
    {
        LogOwner owner = activeOwners.Find(logOwner => logOwner.owner == msgOwner);
        if (owner != null)
        {
            string colorHex = "#" + UnityEngine.ColorUtility.ToHtmlStringRGB(owner.prefixColor);
            // Sent through Debug.Log like the other levels; only the red body color differs.
            Debug.Log("<color="+colorHex+">"+ owner.prefix+" </color><color="+errorColor+">"+message+"</color>");
        }
    }
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    [System.Diagnostics.Conditional("MIT_DEBUG")]
    public void Error(Loggy.Owners msgOwner,object message, Object context)
    {
        LogOwner owner = activeOwners.Find(logOwner => logOwner.owner == msgOwner);
        if (owner != null)
        {
            string colorHex = "#" + UnityEngine.ColorUtility.ToHtmlStringRGB(owner.prefixColor);
            Debug.Log("<color=" + colorHex + ">" + owner.prefix + " </color><color=" + errorColor + ">" + message + "</color>",context);
        }
    }
}
