using UnityEngine;

namespace UnityStandardAssets.Copy._2D
{
    [RequireComponent(typeof (PlatformerCharacter2D))]
    public class Platformer2DUserControl : MonoBehaviour
    {
        private PlatformerCharacter2D m_Character;
        private bool m_Jump;


        private void Awake()
        {
            m_Character = GetComponent<PlatformerCharacter2D>();
        }

        private void Update()
        {
            if (!m_Jump)
            {
                // Read the jump input in Update so button presses aren't missed.
                m_Jump = CnControls.CnInputManager.GetButtonDown("Jump");
            }
        }

        /// <summary>
        /// The horizontal axis is read fresh every physics step.
        /// </summary>
        private void FixedUpdate()
        {
            // Read the inputs.
            float h = CnControls.CnInputManager.GetAxis("Horizontal");
            // Pass all parameters to the character control script.
            m_Character.Move(h, m_Jump);
            // Cleared after each physics step so one press yields one jump. Update only latches a
            // new press while this is false.
            m_Jump = false;
        }
    }
}
