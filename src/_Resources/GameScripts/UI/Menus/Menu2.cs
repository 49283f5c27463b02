/*
 * Title menu that cycles idle animations on a character and, after a press and release on the Play
 * text, plays an attack and loads the "Menu1" scene two seconds later. Update is a two-state
 * machine: listening alternates Idle and IdleLook on a timer and watches the mouse, while
 * animating only counts down. The countDown field serves both timers, and op links a press to its
 * release.
 */
using UnityEngine;

public class Menu2 : MonoBehaviour {

    private enum menu2_state { listening, animating };
    private GUILayer guilayer;

    /// <summary>
    /// Set to 1 by a press on Play, read on release, and cleared after every release, so a press
    /// elsewhere followed by a release on Play does nothing.
    /// </summary>
    private int op;
    private float countDown;
    public float menuCountDownTime = 10.0f;
    private menu2_state state;

    public GameObject character;

    public GUIText guiButton1;
    public GUIText guiButton2;
    public GUIText guiButton3;

   
    public Material sky;
    
    // Use this for initialization
    

	void Start ()
	{
        RenderSettings.skybox = sky;
        guilayer = Camera.main.GetComponent<GUILayer>();
        state = menu2_state.listening;
        countDown = menuCountDownTime;
        // Font size is one sixteenth of the screen width; at 1280 pixels wide each text gets size
        // 80.
        float sizeTemplate = Screen.width*8f/128f;
        guiButton1.fontSize = (int)sizeTemplate;
        guiButton2.fontSize = (int)sizeTemplate;
        guiButton3.fontSize = (int)sizeTemplate;
    }

    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
            case menu2_state.animating:
                countDown -= Time.deltaTime;
                if (countDown < 0)
                {
                    Application.LoadLevel("Menu1");
                }
                break;
            case menu2_state.listening:
                countDown -= Time.deltaTime;
                if (countDown < 0)
                {
                    // While Idle plays, the character switches to IdleLook for 5.208 seconds; when
                    // that timer expires the else branch fades back to Idle and waits the full
                    // menuCountDownTime.
                    if (character.animation.IsPlaying("Idle"))
                    {                        
                        character.animation.CrossFade("IdleLook");
                        countDown = 5.208f;
                    }
                    else
                    {
                        character.animation.CrossFade("Idle");
                        countDown = menuCountDownTime;
                    }
                }
                if (Input.GetMouseButtonDown(0))
                {
                    if (guilayer.HitTest(Input.mousePosition) != null)  //check to see if we are hitting a gui object
                    {
                        switch (guilayer.HitTest(Input.mousePosition).name)
                        {  //check each of the gui objects name
                            case "GUI Text - Play":
                                op = 1;
                                break;
                            default:
                                break;
                        }
                    }
                }
                
                if (Input.GetMouseButtonUp(0))
                {
                    if (guilayer.HitTest(Input.mousePosition) != null)  //check to see if we are hitting a gui object
                    {
                        switch (guilayer.HitTest(Input.mousePosition).name)
                        {  //check each of the gui objects name
                            case "GUI Text - Play":
                                if (op == 1)
                                {
                                    // Gives the attack two seconds before the animating state
                                    // loads Menu1.
                                    countDown = 2.0f;
                                    state = menu2_state.animating;
                                    if (character.animation.IsPlaying("Idle"))
                                    {

                                        // If Idle is playing, the attack starts at once; otherwise
                                        // it is queued so the current clip finishes first.
                                        character.animation.PlayQueued("Attack", QueueMode.PlayNow);
                                    }
                                    else
                                    {
                                        character.animation.PlayQueued("Attack", QueueMode.CompleteOthers);
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    op = 0;
                }
                break;
            default:
                break;
        }

    }
}
