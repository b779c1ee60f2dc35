/*
 * Enemy that chases the player once provoked and reacts to hits. Update searches for the player
 * every two seconds and, once startAggro is set by that search, a hit or a touch, moves straight
 * toward the player each frame. TakeDamage works with Invun through framesMiss and with
 * DialogueTimer through canSpeak, while PushBack and StartKnockTimer share canKnock as a cooldown.
 * Subclasses can override Update and OnDeath.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spider : MonoBehaviour, IDamagableEntity {
    [SerializeField] private EntityHealthProperties healthProperties;
    public float minSpeed;
    public GameObject bloodSplash;
    public SpriteRenderer spriteRenderer;
    public DialogueStructure hurtDialogue;

    public Rigidbody2D riggy;
    public TextMesh healthVisual;
    public TextMesh thought;
    public GameObject drop;
    /// <summary>
    /// Seconds of invulnerability left after a hit; TakeDamage ignores all damage while this is
    /// above zero.
    /// </summary>
    float framesMiss;
    
    protected PlayerController player;
    private float trueSpeed;
    
    
    
    /// <summary>
    /// Nothing in this class sets it back to false, so once started the chase does not stop.
    /// </summary>
    private bool startAggro;
    

    /// <summary>
    /// Seconds since the last player search; it returns to zero every two seconds.
    /// </summary>
    private float enemyChecker;
    private void Awake() {
        player = FindObjectOfType<PlayerController>();
        riggy = GetComponent<Rigidbody2D>();
        // Speed is drawn once per spider from minSpeed up to one and a half times it, e.g.
        // minSpeed 4 gives 4 to 6.
        trueSpeed = Random.Range(minSpeed, minSpeed + minSpeed / 2);
        int dropMask = LayerMask.NameToLayer("drop");
        int enemyMask = LayerMask.NameToLayer("enemy");

        // Layer collision settings are global, so this stops every drop from colliding with every
        // enemy, not just this one.
        Physics2D.IgnoreLayerCollision(dropMask, enemyMask, true);
    }

    protected virtual void OnValidate() {
        if (healthVisual != null) {
            healthProperties.Reset();
            healthVisual.text = healthProperties.currentHealth.ToString();
        }
    }
    protected virtual void OnDeath() {
        Instantiate(bloodSplash, transform.position, Quaternion.identity);
        // Destroy takes effect at the end of the frame, so the drop below is still spawned at this
        // position.
        Destroy(gameObject);
        if (drop != null) {
            Instantiate(drop, transform.position, Quaternion.identity);
        }
    }
    bool canSpeak = true;
    bool canKnock = true;
    public void TakeDamage(float amount) {
        if (framesMiss > 0) return;
        startAggro = true;
        healthProperties.currentHealth -= amount;
        // Example: a hit sets this to 0.2, so further hits are ignored for about 0.2 seconds while
        // Invun counts it down.
        framesMiss += 0.2f;
        if (canSpeak) {
            thought.text = hurtDialogue.GetRandomDialogue();
            StartCoroutine(DialogueTimer());
        }
        // The death path returns before the label update, the flash and Invun, since the object is
        // being destroyed.
        if (healthProperties.currentHealth <= 0) {
            OnDeath();
            thought.text = "why..";
            return;
        }
        healthVisual.text = healthProperties.currentHealth.ToString();
        StartCoroutine(HitEffect());
        StartCoroutine(Invun());
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        var pc = collision.GetComponent<PlayerController>();
        if (pc != null) {
            startAggro = true;
            // This runs only on entering the trigger, so a spider staying in contact deals 5 once,
            // not every frame.
            pc.TakeDamage(5);
        }
    }
    protected virtual void Update() {
        enemyChecker += Time.deltaTime;
        if (enemyChecker >= 2) {
            enemyChecker = 0;
            // Any collider with a PlayerController within 20 units starts the chase; the overlap
            // test ignores walls in between.
            foreach (var item in Physics2D.OverlapCircleAll(transform.position, 20)) {
                if (item.GetComponent<PlayerController>() != null) {
                    startAggro = true;
                }
            }
        }
        // MoveTowards advances at most deltaTime times trueSpeed units and never overshoots the
        // player's position.
        if (startAggro) transform.position = Vector2.MoveTowards(transform.position, player.transform.position, Time.deltaTime * trueSpeed);
    }
    IEnumerator HitEffect() {
        if (spriteRenderer == null) {
            yield break;
        }
        spriteRenderer.color = Color.red;
        yield return new WaitForSeconds(0.3f);
        spriteRenderer.color = Color.black;
    }

    IEnumerator DialogueTimer() {
        thought.gameObject.SetActive(true);
        canSpeak = false;
        float timer = 0;
        // Keeps the thought visible for four seconds and blocks new hurt lines until then.
        while (timer < 4) {
            timer += Time.deltaTime;
            yield return null;
        }
        canSpeak = true;
        thought.gameObject.SetActive(false);
    }
    IEnumerator Invun() {
        while (framesMiss > 0) {
            framesMiss -= Time.deltaTime;
            yield return null;
        }
        framesMiss = 0;
    }
    IEnumerator StartKnockTimer() {
        // Holds canKnock false for 1.2 seconds, so pushes arriving in between are dropped.
        float timer = 1.2f;
        while (timer > 0) {
            timer -= Time.deltaTime;
            yield return null;
        }
        canKnock = true;
    }
    public void PushBack(Vector2 direction) {
        if (!canKnock) return;
        canKnock = false;
        StartCoroutine(StartKnockTimer());
        // An impulse applies the whole vector at once, so the length of direction sets the
        // strength of the push.
        riggy.AddForce(direction, ForceMode2D.Impulse);
        
    }
}
