/*
 * When the left mouse button is pressed over this object's collider, toggles the active state of
 * each laser reference that is assigned.
 */
using UnityEngine;

namespace TwoDLaserPack
{
	public class DemoToggleLaserActive : MonoBehaviour {

		public LineBasedLaser lineLaserRef;
		public SpriteBasedLaser spriteLaserRef;
		// Use this for initialization
		void Start () {

		}

		/// <summary>
		/// OnMouseOver runs on every frame the pointer is over the collider, so GetMouseButtonDown
		/// limits each toggle to the frame of the press.
		/// </summary>
		void OnMouseOver(){
			if (lineLaserRef != null) {
				if (Input.GetMouseButtonDown (0)) {
					lineLaserRef.SetLaserState (!lineLaserRef.laserActive);
				}
			}
			if (spriteLaserRef != null) {
				if (Input.GetMouseButtonDown (0)) {
					spriteLaserRef.SetLaserState (!spriteLaserRef.laserActive);
				}
			}
		}
		
		// Update is called once per frame
		void Update () {

		}
	}
}
