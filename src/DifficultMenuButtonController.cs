/*
 * Tracks which difficulty-menu button is selected: vertical input moves index by one per press,
 * wrapping between 0 and maxIndex, and mouse hover sets it directly.
 */
using UnityEngine;

public class DifficultMenuButtonController : MonoBehaviour
{
    public int index;

    /// <summary>
    /// Stays true until the vertical axis returns to zero, so holding a key moves the selection
    /// only once.
    /// </summary>
    [SerializeField]
    private bool keyDown;

    [SerializeField]
    private int maxIndex;

    public AudioSource audioSource;

        private void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    private void Update() 
    {
		if (Input.GetAxis("Vertical") != 0) 
        {
			if (keyDown == false) 
            {
				// Negative vertical input steps down the list by incrementing index; from maxIndex
				// it wraps to 0, and upward input wraps from 0 to maxIndex.
				if (Input.GetAxis("Vertical") < 0) 
                {
					if (index < maxIndex)
					{
						index++;
					} 
                    else 
                    {
						index = 0;
					}
				} 
                else if (Input.GetAxis("Vertical") > 0) 
                {
					if (index > 0) 
                    {
						index--;
					}
                    else 
                    {
						index = maxIndex;
					}
				}
                keyDown = true;
			}
		} else {
            keyDown = false;
        }
    }

        public void MouseEnter (int buttonIndex) 
    {
        index = buttonIndex;
    }
}
