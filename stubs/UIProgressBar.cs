// Small replacement for NGUI's UIProgressBar (an outside package that no registry serves). The
// levels only hold it as a field.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
}
