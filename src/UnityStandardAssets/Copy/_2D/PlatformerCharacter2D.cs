using UnityEngine;

namespace UnityStandardAssets.Copy._2D
{
    [RequireComponent(typeof (Rigidbody2D))]
    public class PlatformerCharacter2D : MonoBehaviour
    {
        [SerializeField] private float m_MaxSpeed = 10f;
        [SerializeField] private float m_JumpSpeed = 12f;

        private Rigidbody2D m_Rigidbody2D;


        private void Awake()
        {
            m_Rigidbody2D = GetComponent<Rigidbody2D>();
        }


        /// <summary>
        /// move is the horizontal input from -1 to 1. A jump only starts while the character is
        /// not already moving up or down.
        /// </summary>
        public void Move(float move, bool jump)
        {
            m_Rigidbody2D.velocity = new Vector2(move*m_MaxSpeed, m_Rigidbody2D.velocity.y);

            if (jump && m_Rigidbody2D.velocity.y == 0f)
            {
                m_Rigidbody2D.velocity = new Vector2(m_Rigidbody2D.velocity.x, m_JumpSpeed);
            }
        }
    }
}
