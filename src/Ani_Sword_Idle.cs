/*
 * Holds a sword object reference and exposes two public methods, Up and Down, that contain no
 * statements.
 */
using UnityEngine;

public class Ani_Sword_Idle : MonoBehaviour {

    public GameObject sword;

    public void Up()
    {
    }    
    public void Down()
    {
    }    
}
