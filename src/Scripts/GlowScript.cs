/*
 * Pulses the material colour of another object while the mouse is over this object, and restores
 * its starting colour on exit.
 */
using UnityEngine;

public class GlowScript : MonoBehaviour
{
    private float m_Counter;
    public GameObject m_Object;
    private Color m_BaseColor;
    public float m_BlinkinSpeed = 1;
	void Start ()
    {
        m_BaseColor = m_Object.renderer.material.color;
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    
    void OnMouseOver ()
    {
        m_Counter += Time.deltaTime * m_BlinkinSpeed;
        // The multiplier ranges from 0.1 to 0.6 and peaks every 0.5 counter units. Doubled, it
        // adds 0.2 to 1.2 to each channel.
        float iMulti = Mathf.Abs(Mathf.Sin(m_Counter * 2 * Mathf.PI) * 0.5f) + 0.1f;
        m_Object.renderer.material.color = m_BaseColor + new Color(iMulti * 2, iMulti * 2, iMulti * 2);
    }
    
    void OnMouseExit ()
    {
        m_Counter = 0;
        m_Object.renderer.material.color = m_BaseColor;
    }
}
