/*
 * Turns a held left mouse button into a blade swipe. A press arms a timer, and once the hold
 * passes 0.16 seconds, each frame moves the rigidbody to the pointer, with collider and trail
 * switched on from the second such frame. Releasing stops cutting and resets the timer state, and
 * if the hold had begun it also sets GameBoard.mouseOff.
 */
using System;
using UnityEngine;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}

public class Blade: MonoBehaviour
{


    private bool isCutting = false;

    private Rigidbody2D rb;

    private Camera cam;

    public GameObject bladeTrialPreFab;

    GameObject currentBladeTrail;



    public Vector2 previousPosition;


 

   bool holding = false;


    float time =0f;
    public CircleCollider2D circleCollider;
    bool timer = false;

    bool firstCut = true;

    TrailRenderer aTrailRenderer;
    public float minCuttingVelocity = 0.01f;   // Minimum velocity to activate cutting
    public float minTime = 0.01f;
    void Start()
    {
        // Assuming that this code is attached to an object, 
        // we check for the components that have to be on the same object

        rb = GetComponent<Rigidbody2D>();
        cam = Camera.main;
        // The collider stays off until the second frame of a confirmed hold.
        GetComponent<CircleCollider2D>().enabled = false;
        circleCollider = GetComponent<CircleCollider2D>();
        // GameObject.Find returns null when no object named Trail exists, so this line then
        // throws.
        aTrailRenderer = GameObject.Find("Trail").GetComponent<TrailRenderer>();
    }
    void Update()
    {
        if(Input.GetMouseButtonDown(0)){
          
            firstCut = true;
            timer = true;
                StartCut();

        }
        else if (Input.GetMouseButtonUp(0))
        {
            // holding is only set once the 0.16 second threshold was passed, so a quick click
            // leaves mouseOff untouched.
            if (holding)
            {
                GameBoard.mouseOff = true;
            }

            StopCut();
                firstCut = true;
                timer = false;
                time = 0;
                holding = false;
            

        }
            
            if (timer == true)
            {
                time += Time.deltaTime;
                
                // At 60 fps deltaTime is about 0.0167, so the tenth frame counted from the press
                // crosses 0.16 and cutting begins.
                if(time > 0.16f && isCutting == true)
                {
                    holding = true;
                    GameBoard.counterOn = false;
                    GameBoard.counter = 0f;
                
                
                    UpdateCut();

            }
            }
           

   

    }
    private void UpdateCut()
    {
    
        
        // On the first frame of a hold the blade jumps from its last spot to the pointer. Keeping
        // the collider and trail off and clearing the trail stops that jump from hitting anything
        // or drawing a streak.
        if (firstCut)
        {
            circleCollider.enabled = false;

            firstCut = false;
            aTrailRenderer.Clear();
            aTrailRenderer.enabled = false;


        }
        else
        {
            circleCollider.enabled = true;
            aTrailRenderer.enabled = true;

        }
        // Get the position of the finger on the screen
        Vector2 cutPosition = cam.ScreenToWorldPoint(Input.mousePosition);

        // move the position of the rigidbody to the position of the finger

        rb.MovePosition(cutPosition);
        previousPosition = cutPosition;
      
    }


    private void StartCut()
    {
        isCutting = true;

        circleCollider.enabled = false;
        
    }

    private void StopCut()
    {
        isCutting = false;

        circleCollider.enabled = false;

    }
}
