/*
 * Scrolls a material's texture sideways at a rate set by the car's static CurrentSpeed, and draws
 * that speed as an on-screen label.
 */
using System;

using UnityEngine;


[Serializable]
public class telterel_move : MonoBehaviour {
    public Material mat;
    public GUIStyle Speed_display;
    public GUIStyle raftar_display;
    private float scrollRate;
    public virtual void Start() {
        // Starts the scroll from a zero horizontal offset.
        float offset_ = 0;
        Vector2 v = mat.mainTextureOffset;
        v.x = offset_;
        mat.mainTextureOffset = v;
    }
    public virtual void Update() {
        Debug.Log(Move_main.CurrentSpeed);
        // At 60 km/h the offset grows by 0.01 texture widths per second.
        scrollRate = Move_main.CurrentSpeed / 6000f;
        float offset_ = mat.mainTextureOffset.x + Time.deltaTime * scrollRate;
        Vector2 v = mat.mainTextureOffset;
        v.x = offset_;
        mat.mainTextureOffset = v;
    }
    public virtual void OnGUI() => 	GUI.Label(new Rect(10, 10, 200, 70) ,"Speed: " + Move_main.CurrentSpeed, raftar_display);
    public virtual void Main() {
    }
}
