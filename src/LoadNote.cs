using UnityEngine;

public class LoadNote : MonoBehaviour {
    
    // Path to get note info from
    public string notePath;

    // note content from the notePath
    public string noteContent;

    /// <summary>
    /// notePath is a Resources path. If nothing loads there, calling ToString throws.
    /// </summary>
    void Start()
    {
        // Gets the note content from the path
        noteContent = Resources.Load(notePath).ToString();
    }

    void Update()
    {
    }

}
