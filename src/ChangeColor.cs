/*
 * Lets UI sliders set one color channel of this object's renderer material or light, and a pointer
 * click gives it a random opaque color.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ChangeColor : MonoBehaviour, IPointerClickHandler
{
		void OnEnable()
		{
				
		}
		
		public void SetRed(float value)
		{ 
				OnValueChanged(value, 0);
		}
		
		public
				void SetGreen(float value)
		{
				OnValueChanged(value, 1);
		}
		
		public
				void SetBlue(float value)
		{
				OnValueChanged(value, 2);
		}
		
		/// <summary>
		/// Channels 0, 1 and 2 are red, green and blue through Color's indexer. The color is read
		/// from the Renderer first, otherwise from the Light, otherwise starts as white, and is
		/// written back the same way. For example, SetGreen(0.5) on white gives (1, 0.5, 1).
		/// </summary>
		public void OnValueChanged(float value, int channel)
		{
				Color c = Color.white;
				
				if (GetComponent<Renderer>() != null)
						c = GetComponent<Renderer>().material.color;
				
				else if (GetComponent<Light>() != null)
						c = GetComponent<Light>().color;
				
				
				
				c[channel] = value;
				
				if (GetComponent<Renderer>() != null)
						GetComponent<Renderer>().material.color = c;
				
				else if (GetComponent<Light>() != null)
						GetComponent<Light>().color = c;
				
		}
		
		public void OnPointerClick(PointerEventData data)
		{
				if (GetComponent<Renderer>() != null)
						GetComponent<Renderer>().material.color = new Color(Random.value, Random.value, Random.value, 1.0f);
				else if (GetComponent<Light>() != null)
						GetComponent<Light>().color = new Color(Random.value, Random.value, Random.value, 1.0f);
				
		}
		
}
