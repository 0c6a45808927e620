/*
 * Shows story notes the player picks up. Start finds the info text object by the IT tag and the
 * story text object by the ST tag. DisplayNoteText writes the note chosen by noteIndex into the
 * story TextMesh, and ClearNoteText empties it; both play a random pickup sound from this object's
 * AudioSource. An optional hint goes through InfoTextHandler, either on every display or only on
 * the first. The note texts are fixed strings held in a switch rather than loaded from a resource.
 */
using UnityEngine;

public class Note : MonoBehaviour {

    // Reference for story text object
    GameObject StoryText;

    // Index for the specific note
    public int noteIndex;

    /// <summary>
    /// Set from the IT tag in Start; the hint uses both its TextMesh colour and its
    /// InfoTextHandler.
    /// </summary>
    private GameObject infoText;

    // Optional hint for information text object on screen
    public string OptionalHint;

    // If set foe only once, ignores it after the first pickup
    public bool hintOnlyOnce;
    /// <summary>
    /// Only becomes true when hintOnlyOnce is set, and from then on each display skips the hint.
    /// </summary>
    bool hintGiven;

    // All of the sounds that were edittet to the notes
    public AudioClip[] pickUpSounds;

    /// <summary>
    /// Both lookups run once here, so objects tagged IT and ST must already exist and be active
    /// when this note starts; a later display or clear uses whatever these lookups found.
    /// </summary>
    void Start()
    {
        infoText = GameObject.FindGameObjectWithTag("IT");
        StoryText = GameObject.FindGameObjectWithTag("ST");
    }

    void Update()
    {
    }

    // Picks a random sound out of the array and plays it
    private void playPickupSound()
    {
        // Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
        // Length - 1; with three clips it picks 0, 1 or 2. pickUpSounds needs at least one clip,
        // and this object needs an AudioSource.
        GetComponent<AudioSource>().clip = pickUpSounds[Random.Range(0, pickUpSounds.Length)];
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Clears the note text on the storytext object, plays pickup sound
    /// </summary>
    public void ClearNoteText()
    {
        // Only the story text is emptied; any hint already on the info text is left to
        // InfoTextHandler.
        StoryText.GetComponent<TextMesh>().text = string.Empty;

        playPickupSound();
    }

    /// <summary>
    /// Displays a optionalHint if there is one
    /// Sets hintgiven to true if it's only once
    /// Plays pick up sound
    /// Loads selected note to the story text object with the noteIndex
    /// </summary>
    public void DisplayNoteText()
    {
        // An empty hint skips this block. The colour is set to white before writing, so the hint
        // shows in white whatever colour the info text had before.
        if (OptionalHint != string.Empty && !hintGiven)
        {
            infoText.GetComponent<TextMesh>().color = Color.white;
            infoText.GetComponent<InfoTextHandler>().writeToScreen(OptionalHint);
            if (hintOnlyOnce)
            {
                hintGiven = true;
            }
        }

        // The sound plays before the text changes, and it plays even when noteIndex matches no
        // case.
        playPickupSound();

    // Each case from 0 to 17 assigns one fixed string in which \n breaks lines and \t indents them
    // in the TextMesh. There is no default, so any other index, negative or above 17, leaves the
    // story text as it was. For example, noteIndex 3 selects the fourth string.
    switch(noteIndex)
        {
            // Cases 0 to 6 are short first-person entries of a few lines each, so they fit a small
            // TextMesh without extra layout.
            case 0:
                StoryText.GetComponent<TextMesh>().text =  "I have no fear... \nI feel no pain.. \nWhen I see their faces I feel anger... \n This is really all that \n is left for me \nFor the others.. I don't know.They might \n be still here,\n I haven't seen \nthem for a while. If there was just some \nsign of life... \n\n I don't deserve this!";
                break;
            case 1:
                StoryText.GetComponent<TextMesh>().text = "What is happening to me? \nWhat did I ever do wrong? \nI don't even know my name anymore. \nWhere am I? \nGod, save me! I can't endure this any longer!";
                break;
            case 2:
                StoryText.GetComponent<TextMesh>().text = "I just had this dream that I \nwas walking a black and slim corridor. \nWas it the wine? \nI definitely had more than usual but... \nI think it was something else! \nThis wasn't the first time this happened... \n";
                break;
            case 3:
                StoryText.GetComponent<TextMesh>().text = "This morning, I was cutting the hedges \nin the garden. Then I saw this man walking \nby and suddenly I felt this urge to stab his \ndamn chest with my scissors! \nNow that I think about it, I feel so guilty. \nWhy did this happen? It's so weird...";
                break;
            case 4:
                // The escaped \" puts literal quote marks inside the string without ending it.
                StoryText.GetComponent<TextMesh>().text = "I'm clearly going insane! \nKind of ironic... \"clearly\" \nFor the next days I will\n stay in my small room. \nIt's for their safety.\n Should I go mad when \nothers are around... \nwould be an unbelievable carnage \n";
                break;
            case 5:
                StoryText.GetComponent<TextMesh>().text = "My Name is... Jimmy Blackbourne. \nI have been working as a gardener \nfor the last... 13 years \nAbout a week ago I started noticing \nstrange hallucinations and murderous thoughts. \nThis is now all I can remember. \nWell that's not much... \nBut I can't resist... \nI'm going now. \n";
                break;
            case 6:
                StoryText.GetComponent<TextMesh>().text = "Slowly going insane... \nDo you remember? \nI always do.... now \nI'll arrive soon! \n";
                break;
            case 7:
                // Report-style notes such as this one and cases 12 and 14 start continuation lines
                // with \t, indenting them under their field labels.
                StoryText.GetComponent<TextMesh>().text = "Mail Report: \nDate: 04/25/1987 \nTime of Arrival: 7:52pm \nConsistency: All packages are here \n\t and in good condition. \n Remark: I checked the boxes as always \n\t What the hell is that stuff? \n";
                break;
            case 8:
                StoryText.GetComponent<TextMesh>().text = "If anyone reads this, \nplease know that I am not\n acting freely anymore! \nDon't get me wrong, I wasn't\n forced to kill him.. \nbut I'm not feeling right lately. \nI overreact in the act of slaughter\n and stab and chop \nblindly to mangle the carcasses. \nFuck me... I'm so sick! \n";
                break;
            case 9:
                StoryText.GetComponent<TextMesh>().text = "Really strange... \nFirst it were only the boxes, \nNow the pigs start smelling too! \nA mix of lemon and and something else \nthat starts irritating your nose as soon \nas you smell it. \nI really don't want to ask anybody or I'll \nprobably get fired... really strict rules here... \nBut if this continues I have to\n do something, right? \n";
                break;
            case 10:
                StoryText.GetComponent<TextMesh>().text = "He just locked me in here! \nHe said he'll be right back but \nit was the look on his face while he said it. \nHe looked so hungry and excited.. \nI can smell the death from the frigdes! \nSomebody help me! I don't want to die!!! \n";
                break;
            case 11:
                StoryText.GetComponent<TextMesh>().text = "This is my place now! \n Everyone else who enters will regret it! \nI'll chop and rip and..... \nWhat the hell am I writing?? \nI am crazy! Stop it!!! \n Please... make it stop. \n";
                break;
            case 12:
                StoryText.GetComponent<TextMesh>().text = "Employee Report \nName: Hogler Crook \nDate of birth: 8/13/1962 \nQualifications: 26 years of experience \n\t in the field of woodcrafting. \nBiography: Hogler was born in Germany \n \t and moved to Great Britain in 1986. \nEmployers Comment: Hogler is really skilled \n\t with his work. He has made a lot of new \n\t furniture for the whole mansion. He is \n\t incredibly trained and can lift a lot \n\t of heavy wood at once. He is one of our \n\t most appreciated employees.";
                break;
            case 13:
                // The longest text; consecutive \n sequences leave blank lines between its
                // paragraphs, so it takes many more lines on the TextMesh than the short entries.
                StoryText.GetComponent<TextMesh>().text = "Dear Dr. Stone, \n \nI don't know if you've recieved any calls already \nbut employees talked to me because they were concerned\nabout the currently ongoing lake-experiment. \nAn employee once said this to me: \n \n\"Your kind of science doesn't even serve any kind \n of useful purpose anymore. God damn it! I am not \nwilling to inject your stupid substance into random \ninnocent sea creatures just to see the horrible \nsideeffects it has on them! \" \n \nI honestly don't see many options other than just \ngetting rid of these employees. \nAnd before I forget, I also wanted to inform you \nabout serious mutations on the Crustacea specimens. \nLet's just say they've grown a bit in the past week. \n \nSincerely, \nAllan Brooks, adviser and lab-observer";
                break;
            case 14:
                StoryText.GetComponent<TextMesh>().text = "Employee Report \n\t Name: \n\t Date: \n\t Issue: Fuck the formalities! What the hell is this? \n\t I started my normal workday and had a big task \n\t with repairing one of the observation boats. \n\t After sending it away I sat next to the waterway \n\t and had lunch. \n\t I almost vomited straight into the water when I saw \n\t a pale and rotten-looking face followed by a completely \n\t emaciated body silently floating along the surface. \n\t I don't know where it came from but I'm not the only \n\t one who has noticed the green glowing streaks on the \n\t water lately. \n\t Trust me man, I'm not staying here for much longer! \n\t I going to give them my resignation tomorrow. \n";
                break;
            case 15:
                // Blank lines from \n\n separate the heading from the body, the same layout the
                // letter in case 13 uses.
                StoryText.GetComponent<TextMesh>().text = "Instructions for Sewer Pumpstation: \n\nThe Exit to the canals can only be opened when the \nwater is removed from them. Opening them without \ndraining the water will result in an instant flooding of \nthe sewer system. The draining process requires four \npumps that are located in different areas of the sewers \nto provide the fastes drainage possible. \nThe water from the canals will be stored in the central \ndrainage basin. \nTo initiate the draining process the pumps must be \nconfirmed at the master-pump-station.";
                break;
            case 16:
                StoryText.GetComponent<TextMesh>().text = "Date: 03/14/1989 \nResults by: Jane Beckham \nTest Specimen: Substance-B \nTest Subject: Hedera Canariensis \nTest Description: The Ivy was exposed to Substance-B \n\t for 24 hours. \nObservations: After 5 hours several buds along \n \tthe vinesbecame visible. \n \tAfter 19 hours the buds had developed \n\tinto fully grown blossoms in mainly red and \n yellow\tcolors. On some of the plants \n \tthe effect completelyfailed to show off. \nTest Results: The experiment mostly went as \n \twe expectedit to. \n \tThe intended effect appeared but still needs some \n\timprovements. Still I think we are ready to involve \n\tlarger kinds of test subjects.";
                break;
            case 17:
                // The highest index handled, so a note with a larger noteIndex needs its own case
                // added here before it shows any text.
                StoryText.GetComponent<TextMesh>().text = "Oh, Hi! \nLooks like you've found my secret Workspace. \nThis is the place where I sit all day long and \ntype code into my computer. \nI don't know, maybe it's interesting being able to \nstalkt me inside of my own game...";
                break;
        }
    }
}
