/*
 * Throws and recalls the player's boomerang. Z, once UnlockThrow has run, calls TryThrowBoomerang,
 * which sets the Inventory flags and fires the "boomerang" animation trigger. That animation calls
 * Throw, which clones "CustomBoomerang", initialises it with the recorded facing and subscribes to
 * its destruction so boomerang_thrown clears. Q toggles wild_mode once it is unlocked, and the
 * flyer reads that flag to choose its forces. The first throw also stuns the player and then
 * spawns a piston above or below them.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomBooerangThrower : MonoBehaviour
{
	public AudioClip boomerang_sound_clip;
	private Animator animator;
    private Inventory inventory;
    private GameObject boomerangPrefab;
    public GameObject pistonPrefab;
    private DirectionRecorder directionRecorder;
    private Rigidbody rb;
    private ArrowKeyMovement arrowKeyMovement;
    /// <summary>
    /// Holds the last clone made by Throw. RetrieveBoomerang dereferences it, so the animation
    /// event must have fired before a retrieve.
    /// </summary>
    private GameObject boomerangInst;
    public bool wild_mode = false;
    public bool wild_mode_unlocked = false;
    private Text wildText;
    private Image wildImage;
    public Sprite wildImg;
    public Sprite stableImage;
    private bool throw_unlocked = false;

	// Start is called before the first frame update
	void Start()
    {
	    animator = GetComponent<Animator>();
	    inventory = GetComponent<Inventory>();
        boomerangPrefab = GameObject.Find("CustomBoomerang");
        directionRecorder = GetComponent<DirectionRecorder>();
        rb = GetComponent<Rigidbody>();
        arrowKeyMovement = GetComponent<ArrowKeyMovement>();
        wildImage = GameObject.Find("WildImage").GetComponent<Image>();
        wildText = GameObject.Find("WildText").GetComponent<Text>();
    }

    public void UnlockThrow() {
	    throw_unlocked = true;
    }
    public void TryThrowBoomerang() {
	    // Any of the three flags blocks a throw, so only one boomerang is out at a time and a
	    // throw cannot overlap an attack or a stun.
	    if (inventory.stunning || inventory.attacking || inventory.boomerang_thrown) {
		    return;
	    }
	    // Add boomerang sound
	    AudioSource.PlayClipAtPoint(boomerang_sound_clip, Camera.main.transform.position);
	    inventory.boomerang_thrown = true;
	    inventory.attacking = true;
	    // The player is halted for the throw animation; attacking is set just above but is not
	    // cleared anywhere in this class.
	    rb.velocity = Vector3.zero;
	    animator.SetFloat("h_axis", directionRecorder.h_axis);
	    animator.SetFloat("v_axis", directionRecorder.v_axis);
	    animator.SetTrigger("boomerang");

	    if (first_time) {
		    first_time = false;
		    // The stun lasts 0.6 s and the piston appears at 0.7 s, just after the player can move
		    // again.
		    arrowKeyMovement.StunFor(0.6f, new Vector2(0, 0));
		    Invoke("InstantiatePiston", 0.7f);
	    }
    }

    public void RetrieveBoomerang() {
	    if (inventory.boomerang_thrown) {
		    boomerangInst.GetComponent<CustomBoomerangFlyer>().Retrieve();
	    }
    }

    private bool first_time = true;

    private void InstantiatePiston() {
	    // if 1/2 units in the upper half of the screen
	    if (arrowKeyMovement.transform.position.y >= 4.5) {
		    Vector2 roundedPos = transform.position + new Vector3(0, 1.5f);
		    // This snaps to the nearest 0.5; for example, x 3.3 doubles to 6.6, rounds to 7 and
		    // halves to 3.5.
		    roundedPos.x = Mathf.Round(roundedPos.x * 2) / 2;
		    roundedPos.y = Mathf.Round(roundedPos.y * 2) / 2;
		    GameObject pistonInst = Instantiate(pistonPrefab, roundedPos, Quaternion.identity);
		    Animator anim = pistonInst.GetComponent<Animator>();
		    anim.SetTrigger("start");
	    }
	    else {
		    Vector2 roundedPos = transform.position - new Vector3(0, 1.5f);
		    roundedPos.x = Mathf.Round(roundedPos.x * 2) / 2;
		    roundedPos.y = Mathf.Round(roundedPos.y * 2) / 2;
		    GameObject pistonInst = Instantiate(pistonPrefab, roundedPos, Quaternion.identity);
		    Animator anim = pistonInst.GetComponent<Animator>();
		    PistonController controller = pistonInst.GetComponent<PistonController>();
		    controller.v_dir = 1;
		    pistonInst.transform.Rotate(new Vector3(0, 0, 180));
		    anim.SetTrigger("start");
	    }

    }

    public void UnlockWildMode() {
	    wild_mode_unlocked = true;
	    wildImage.enabled = true;
	    wildText.enabled = true;
    }

    // this is called in the animation
    public void Throw() {
	    // The clone starts at the player's position.
	    boomerangInst = Instantiate(boomerangPrefab, transform.position, Quaternion.identity);
	    boomerangInst.GetComponent<IProjectileInitable>().InitProjectile(directionRecorder.h_axis, directionRecorder.v_axis, gameObject);
	    // Without this subscription, boomerang_thrown would never clear and every later throw
	    // would be refused.
	    boomerangInst.GetComponent<BoomerangDestroyer>().Destroyed += OnBoomerangDestroy;
    }

    public void ToggleWild() {
	    wild_mode = !wild_mode;
	    if (wild_mode) {
		    wildText.text = "Wild!\nToggle: Q";
		    wildImage.sprite = wildImg;
	    }
	    else {
		    wildText.text = "Stable\nToggle: Q";
		    wildImage.sprite = stableImage;
	    }
    }

    private void OnBoomerangDestroy()
    {
	    inventory.boomerang_thrown = false;
    }

    // Update is called once per frame
    void Update()
    {
	    if (throw_unlocked) {
		    if (Input.GetKeyDown(KeyCode.Z)) {
			    TryThrowBoomerang();
		    }
	    }
	    if (wild_mode_unlocked) {
		    if (Input.GetKeyDown(KeyCode.Q)) {
			    ToggleWild();
		    }
	    }
    }
}
