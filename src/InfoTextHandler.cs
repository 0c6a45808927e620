/*
 * Types a string onto the TextMesh one character at a time, then clears it after a pause.
 * writeToScreen loads the characters and restarts typing, replacing whatever is showing. Update
 * adds characters, then counts down resetTimer before it empties the text and restores white.
 * Start begins by typing MapName.
 */
using System.Collections.Generic;
using UnityEngine;

public class InfoTextHandler : MonoBehaviour {
    public List<char> splitString = new List<char>();
    bool write;
    public int i;
    float resetTimer = 2;
    float writeTimer;
    bool reset;
    public string MapName;

    public void writeToScreen(string text)
    {
        // The pause before clearing is always reset to 3 seconds here, which overrides the 2 that
        // Update restores.
        resetTimer = 3;
        reset = false;
        splitString.Clear();
        i = 0;
        GetComponent<TextMesh>().text = string.Empty;

        foreach (char letter in text)
        {
            splitString.Add(letter);
        }
        write = true;
    }
    void Start () {
        writeToScreen(MapName);
    }
	
	// Update is called once per frame
	void Update () {
        TextMesh tMesh = GetComponent<TextMesh>();
        if (write)
        {
            writeTimer -= Time.deltaTime;
            if (writeTimer <= 0)
            {
                if (i < splitString.Count)
                {
                    tMesh.text = tMesh.text + splitString[i];
                    i++;
                }
                // At most one character is added per frame, so at low frame rates typing is slower
                // than 50 characters per second.
                writeTimer = .02f;
            }
            // An empty string meets this check at once and goes straight to the reset countdown.
            if (i == splitString.Count)
            {
                write = false;
                reset = true;
            }
        }
        if (reset)
        {
            resetTimer -= Time.deltaTime;
            if (resetTimer <= 0)
            {
                tMesh.text = string.Empty;
                reset = false;
                resetTimer = 2;
                tMesh.color = Color.white;
            }
        }
	}
}
