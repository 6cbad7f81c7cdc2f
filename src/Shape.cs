using UnityEngine;

/// <summary>
/// A piece: this root object with one child object per block. A placed piece can no longer be moved
/// or turned.
/// </summary>
public class Shape : MonoBehaviour
{
    public bool m_canMove = true; //Can be picked up from its slot
    public bool m_canRotate; //Set per piece, false where a quarter turn changes nothing

    public void RotateRight() //Turns the piece a quarter clockwise about its pivot
    {
        transform.Rotate(0, 0, -90);
    }

    public void CannotMove()
    {
        m_canMove = false;
    }

    public void CannotRotate()
    {
        m_canRotate = false;
    }

    public void CanMove()
    {
        m_canMove = true;
    }
}
