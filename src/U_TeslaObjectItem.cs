/*
 * Pickup that, when activated, adds its itemName to the player's profile stock once, saves the
 * profile, and shows the equipment's icon and a formatted message with its equipName through
 * S_GUI. It then fades its sprite and, after 2 seconds, clears that message and destroys itself.
 */
using UnityEngine;

public class U_TeslaObjectItem : A_TeslaObject {

    public string itemName;

    string text;

    tk2dSprite mySprite;

    public override void Awake()
    {
        base.Awake();
        mySprite = GetComponent<tk2dSprite>();

        // An empty itemName makes the pickup purely visual: no text, no stock change and no GUI
        // update.
        if (itemName != string.Empty)
            text = string.Format("Вы только что подобрали {0}!",
                ((GameObject)Resources.Load(itemName)).GetComponent<A_Equipment>().equipName);
    }

    public override void Update()
    {
        base.Update();

        if(activated)
            mySprite.color = Color.Lerp(mySprite.color, Color.clear, Time.deltaTime * 2f);
    }

    public override void Activate()
    {
        base.Activate();

        if (itemName != string.Empty)
        {
            C_PlayerProfile _Profile = GameObject.FindWithTag("Player").GetComponent<U_HistrioPlayer>().playerProfile;

            if (!_Profile.stock.Contains(itemName))
                _Profile.stock.Add(itemName);

            _Profile.Save();

            S_GUI.I.curPortrait = ((GameObject)Resources.Load(itemName)).GetComponent<A_Equipment>().icon;
            S_GUI.I.curText = text;
        }

        myAni.Play();
        Invoke("Negate", 2f);
    }

    void Negate()
    {
        // Clears the GUI only if no later message has replaced this one.
        if (S_GUI.I.curText == text)
        {
            S_GUI.I.curPortrait = null;
            S_GUI.I.curText = null;
        }

        Destroy(myGameObject);
    }
}
