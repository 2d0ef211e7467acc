/*
 * Exposes a static read-only Instance accessor backed by a private static field.
 */
using UnityEngine;

public class ConstellationManager : MonoBehaviour
{
    static ConstellationManager m_instance;
    public static ConstellationManager Instance { get { return m_instance; } }
}
