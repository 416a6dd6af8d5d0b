/*
 * Scales the bar along x to Value / Max whenever either is set. Max defaults to 1, so Value is
 * then a fraction.
 */
using UnityEngine;

public class progressBar : MonoBehaviour {

	[SerializeField]
	private Transform bar;
	
	private float m_value;
	private float m_max = 1.0f;
	
	public float Max{
		set{
			m_max = value;
			bar.localScale = new Vector3(m_value / m_max, 1f, 1f);
		}
		get{ return m_max;}
	}
	
	public float Value{
		set{
			m_value = value;
			bar.localScale = new Vector3(m_value / m_max, 1f, 1f);
		}
		get{ return m_value;}
	}
}
