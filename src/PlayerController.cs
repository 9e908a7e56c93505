/*
 * Moves the character along x with D and A at movementSpeed units per second. It flips facing
 * through the sign of localScale.x, keeps x between leftLimit and rightLimit, and plays Walk or
 * Idle. Other scripts freeze movement through playerSetMove.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float leftLimit = -20, rightLimit = 110;

    public float movementSpeed;
    Animator animator;
    bool canMove = true;

    void Start()
    {
        animator = GetComponent<Animator>();
    }
    void Update()
    {
        if (canMove)
        {
            movePlayer();
        }
    }

    void movePlayer()
    {
        // D takes priority when both keys are held.
        if (Input.GetKey(KeyCode.D))
        {
            transform.position += new Vector3(movementSpeed * Time.deltaTime, 0, 0);
            // A positive x scale faces right and a negative one faces left, so the sprite turns
            // without changing its size.
            transform.localScale = new Vector3 (Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
            if (transform.position.x > rightLimit)
            {
                transform.position = new Vector3(rightLimit, transform.position.y, transform.position.z);
            }
            animator.Play("Walk");
        }
        else if (Input.GetKey(KeyCode.A))
        {
            transform.position -= new Vector3(movementSpeed * Time.deltaTime, 0, 0);
            transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);

            animator.Play("Walk");
            if (transform.position.x < leftLimit)
            {
                transform.position = new Vector3(leftLimit, transform.position.y, transform.position.z);
            }
            
        }
        else
        {
            animator.Play("Idle");
        }
    }

    public void playerSetMove(bool can)
    {
        if (can)
        {
            // Movement returns 0.2 s later. A freeze requested in that window is overridden when
            // SetMove runs, because the pending Invoke is not cancelled.
            Invoke("SetMove", 0.2f);
        }
        else
        {
            canMove = can;
        }
    }
    void SetMove()
    {
        canMove = true;
    }

    public bool playerCanMove()
    {
        return canMove;
    }
}
