/*
 * Drives an Animator on this object. A shape that can both move and rotate sets IsTrigger while
 * inside the trigger, and SetGameStatus sets GameStart.
 */
using UnityEngine;

public class Turner : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        Animator anim = gameObject.GetComponent<Animator>();

        if (anim != null)
        {
            // Colliders tagged Shape are expected to carry a Shape component, since its flags are
            // read without a null check.
            if (other.tag == "Shape" && other.GetComponent<Shape>().m_canMove && other.GetComponent<Shape>().m_canRotate)
            {
                anim.SetBool("IsTrigger", true);
            }
            else
            {
                return;
            }
        }
    }
    /// <summary>
    /// Clears IsTrigger only under the same condition, so a shape that lost either flag while
    /// inside leaves it set.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        Animator anim = gameObject.GetComponent<Animator>();

        if (anim != null)
        {
            if (other.tag == "Shape" && other.GetComponent<Shape>().m_canMove && other.GetComponent<Shape>().m_canRotate)
            {
                anim.SetBool("IsTrigger", false);
            }
            else
            {
                return;
            }
        }
    }
    public void SetGameStatus(bool status)
    {
        Animator anim = gameObject.GetComponent<Animator>();

        if (anim != null)
        {
            anim.SetBool("GameStart", status);
        }
        else
        {
            return;
        }
    }
}
