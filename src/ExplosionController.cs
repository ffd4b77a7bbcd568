using UnityEngine;

public class ExplosionController : MonoBehaviour
{
	private Animator animator;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Fetches the Animator here because Explode is called right after Instantiate, before Start
    /// has run.
    /// </summary>
    public void Explode() {
	    animator = GetComponent<Animator>();
	    animator.SetTrigger("explode");
    }
    
}
