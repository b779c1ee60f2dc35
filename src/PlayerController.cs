/*
 * Drives the player: Update reads A/D for horizontal velocity, Shift for a short dash, E to use
 * the interactable being overlapped, and the left mouse button to throw a hand at the cursor.
 * Other scripts lock and unlock input through RemoveControlToPlayer, RemoveControllFor and
 * GiveControlToPlayer, which all flip PlayerState, and Update checks that state before reading any
 * key. TakeDamage and IncreaseHealth change healthProperties, refresh the text and flash its
 * colour. A hit that takes health to zero locks input and reloads the active scene three seconds
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Profiling;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Pairs a health cap with the current value; Reset refills current to the cap, and nothing here
/// keeps current within the cap.
/// </summary>
[System.Serializable]
public struct EntityHealthProperties
{
    public float maxHealth;
    public float currentHealth;

    public void Reset()
    {
        currentHealth = maxHealth;
    }

}

public class PlayerController : MonoBehaviour, IDamagableEntity
{
    public bool isDebug;
    public float velocity;
    public GameObject InteractionDisplayer;
    public GameObject explosion;

    public Sanity sanity;
    /// <summary>
    /// Set to 100 in Start; only DecreaseSanity changes it, and sanity is recomputed after each
    /// change.
    /// </summary>
    private int sanityPoints;
    private PlayerState PlayerState = PlayerState.Default;


    private bool canReceiveDamage = true;

    [Header("Health")]
    public EntityHealthProperties healthProperties;

    [Header("UI")]
    public TextMeshProUGUI healthUI;
    private Camera cam;
    public Transform target;

    private Vector3 initialPosition;

    private Collider2D colly;
    private SpriteRenderer renderer;

    [Header("Hand")]
    public float handMaxRadius;
    public PlayerHand rightHand;
    public PlayerHand leftHand;

    private Rigidbody2D riggy;

    [Header("Player mood")]
    public WorldDialogueController dialogueController;
    public Sprite corruptedSprite;


    private bool canDash;
    public bool canAttack;

    private IInteractable currentInteractable;
    private float interactionTimer;
    // Start is called before the first frame update
    void Start()
    {
        sanityPoints = 100;
        UpdateUI();
    }

    public void DecreaseSanity(int amount)
    {
        sanityPoints -= amount;
        UpdateSanity();
    }

    private void UpdateSanity()
    {
        // Bands: 75 or more is Normal, 40 to 74 is KindaInsane, and below 40 is FullApe. For
        // example, 100 minus 30 gives 70, so KindaInsane.
        if(sanityPoints >= 75)
        {
            sanity = Sanity.Normal;
        }else if (sanityPoints >= 40 && sanityPoints < 75)
        {
            sanity = Sanity.KindaInsane;
        }
        else
        {
            sanity = Sanity.FullApe;
        }
    }

    /// <summary>
    /// Runs when inspector values change, so ticking canAttack shows and readies both hands without
    /// any call to CanAttack.
    /// </summary>
    private void OnValidate()
    {
        if (canAttack)
        {
            ReadyArms();
        }
    }

    /// <summary>
    /// Turning attack off leaves the hands active and ready; only turning it on changes them.
    /// </summary>
    public void CanAttack(bool can)
    {
        canAttack = can;
        if (can)
        {
            ReadyArms();
        }
    }

    void ReadyArms()
    {
        rightHand.isReady = true;
        leftHand.isReady = true;
        rightHand.gameObject.SetActive(true);
        leftHand.gameObject.SetActive(true);
    }

    /// <summary>
    /// Awake runs before any Start, so other scripts can lock input from their own Start with these
    /// components already in place.
    /// </summary>
    private void Awake()
    {
        initialPosition = transform.localPosition;
        cam = FindObjectOfType<Camera>();
        riggy = GetComponent<Rigidbody2D>();
        renderer = GetComponent<SpriteRenderer>();
        colly = GetComponent<Collider2D>();
    }

    public void UpdateUI()
    {
        healthUI.text = healthProperties.currentHealth.ToString();
    }

    public void TurnIntoCorruptedBeing()
    {
        renderer.sprite = corruptedSprite;
    }

    public void ActivateUI(bool afirm)
    {
        healthUI.gameObject.SetActive(afirm);

        if (afirm)
        {
            UpdateUI();  
        }
    }

    public void SetPlayerThoughts(string message, float time, int delay = 0)
    {
        dialogueController.SetText(message, time, delay);
    }

    public void TriggerHungry()
    {

    }
   
    public void GiveControlToPlayer()
    {
        PlayerState = PlayerState.Default;
    }

    /// <summary>
    /// Velocity is zeroed right away, and the timed lock runs in a coroutine. The unlock after
    /// duration seconds sets Default even if another lock was taken meanwhile.
    /// </summary>
    public void RemoveControllFor(float duration)
    {
        riggy.velocity = Vector2.zero;
        StartCoroutine(DoRemoveFor(duration));
    }

    IEnumerator DoRemoveFor(float duration)
    {
        RemoveControlToPlayer();
        yield return new WaitForSeconds(duration);
        GiveControlToPlayer();
    }

    /// <summary>
    /// Velocity is zeroed here because Update, which normally stops the player on key release,
    /// skips its movement code once the state leaves Default.
    /// </summary>
    public void RemoveControlToPlayer()
    {
        riggy.velocity = Vector2.zero;
        PlayerState = PlayerState.UnableToDoShit;
    } 

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Objects tagged hand are ignored, so the player's own hands never register as something
        // to interact with.
        if(collision.tag == "hand") { return; }
        var interactable = collision.GetComponent<IInteractable>();
        if(interactable != null) 
        {
            // Only the latest overlap is kept; entering a second interactable replaces the first.
            currentInteractable = interactable;
            InteractionDisplayer.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Dash cooldown: counts down 3 seconds of frame time, then allows dashing again.
    /// </summary>
    IEnumerator StartDashCC()
    {
        var timer = 3f;
        while(timer > 0)
        {
            timer -= Time.deltaTime;
            yield return null;
        }

        canDash = true;
    }

    public void CanUseDash(bool can)
    {
        canDash = can;
    }

    /// <summary>
    /// For 0.2 seconds the collider is off and the sprite's alpha is 0 while the impulse pushes the
    /// body. The cooldown starts at the same moment, so the next dash is possible 3 seconds after
    /// this one began.
    /// </summary>
    IEnumerator Dash(Vector2 force)
    {
        colly.enabled = false;
        canDash = false;
        StartCoroutine(StartDashCC());
        var basecolor = renderer.color;
        var color = new Color(basecolor.r, basecolor.g, basecolor.b, 0);
        renderer.color = color;
        riggy.AddForce(force, ForceMode2D.Impulse);

        yield return new WaitForSeconds(0.2f);
        renderer.color = new Color(basecolor.r, basecolor.g, basecolor.b, 255);
        colly.enabled = true;
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        var interactable = collision.GetComponent<IInteractable>();
        // Only leaving the remembered interactable hides the prompt; leaving any other one keeps
        // it.
        if (currentInteractable != null && interactable == currentInteractable)
        {
            InteractionDisplayer.gameObject.SetActive(false);
            currentInteractable = null;
        }
    }

    // Update is called once per frame
    private void Update()
    {
        
        // Every input below is read only in Default, so any lock leaves the player inert for that
        // frame.
        if(PlayerState == PlayerState.Default)
        {
            // Releasing A or D stops the body at once instead of letting it slide.
            if(Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.D))
            {
                riggy.velocity = Vector2.zero;
            }
            

            // Counts frames spent in Default. After a use it is reset to 0, and the next frame
            // raises it to 1 again.
            interactionTimer++;
            if (Input.GetKeyDown(KeyCode.E) && currentInteractable != null && interactionTimer >= 1)
            {
                currentInteractable.OnInteract(this);
                interactionTimer = 0;
            }
            if (Input.GetMouseButtonDown(0) && canAttack)
            {

                Vector3 mp = Utils.GetMouseToScreenWorld();
                mp.z = 0;

                // The right hand goes first, and the left only while the right is still out; a
                // click when neither hand is ready does nothing.
                if (rightHand.isReady)
                {
                    rightHand.SendToLocation(mp);
                }else if (leftHand.isReady)
                {
                    leftHand.SendToLocation(mp);
                }
                
            }


            if (Input.GetKey(KeyCode.D))
            {
                riggy.velocity = new Vector2(velocity, 0);
                // A dash needs the direction key held and Shift pressed on this same frame; it
                // gives an impulse of 250 in that direction.
                if (Input.GetKeyDown(KeyCode.LeftShift) && canDash)
                {
                    StartCoroutine(Dash(new Vector2(250, 0)));
                }
            }
            if (Input.GetKey(KeyCode.A))
            {
                riggy.velocity = new Vector2(-velocity, 0);

                if (Input.GetKeyDown(KeyCode.LeftShift) && canDash)
                {
                    StartCoroutine(Dash(new Vector2(-250, 0)));
                }
            }
        }

        

    }

    /// <summary>
    /// With t starting at 0, the loop runs once, so damage is ignored for one second after a hit.
    /// </summary>
    IEnumerator InvFrames()
    {
        canReceiveDamage = false;

        var t = 0f;

        while(t < 1)
        {
            t++;
            yield return new WaitForSeconds(1);
        }

        canReceiveDamage = true;
    }

    public void TakeDamage(float amount)
    {
        // Hits inside the invulnerability window are dropped entirely, with no colour flash.
        if (!canReceiveDamage) { return; }
        healthProperties.currentHealth -= amount;
        UpdateUI();
        StartCoroutine(OnHealthReduce());
        StartCoroutine(InvFrames());


        // This check runs after invulnerability has started, so further hits are already blocked
        // while the death sequence plays.
        if (healthProperties.currentHealth <= 0)
        {
            PlayerState = PlayerState.UnableToDoShit;
            Instantiate(explosion, transform.position, Quaternion.identity);
            TurnIntoCorruptedBeing();

            StartCoroutine(DoDie());
        }
    }

    IEnumerator DoDie()
    {
        yield return new WaitForSeconds(3f);
        
        // Reloads the current scene by its build index, which restarts the level.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    IEnumerator OnHealthReduce()
    {
        healthUI.color = Color.red;
        yield return new WaitForSeconds(0.4f);
        healthUI.color = Color.white;
    }

    IEnumerator OnHealthGain()
    {
        healthUI.color = Color.green;
        yield return new WaitForSeconds(0.4f);
        healthUI.color = Color.white;
    }

    /// <summary>
    /// No cap is applied, so health can go above maxHealth; for example, 5 out of 6 plus 2 shows 7.
    /// </summary>
    public void IncreaseHealth(int amount)
    {
        healthProperties.currentHealth += amount;
        UpdateUI();
        StartCoroutine(OnHealthGain());
    }

    

    /// <summary>
    /// The force uses the default Force mode, unlike the impulse used for dashing.
    /// </summary>
    public void PushBack(Vector2 direction)
    {
        riggy.AddForce(direction);
    }
}
