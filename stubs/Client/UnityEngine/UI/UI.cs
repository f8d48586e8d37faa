// Stand-in for Unity's engine: UnityEngine.UI components (values only; nothing is drawn).

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		[SerializeField] Color m_Color = Color.white;
		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
	}

	public class Image : Graphic
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;
		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}

	public class Text : Graphic
	{
		[SerializeField] string m_Text = "";
		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}

	public class Selectable : MonoBehaviour
	{
		[SerializeField] bool m_Interactable = true;
		public Graphic targetGraphic;
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
	}

	public class Button : Selectable
	{
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}

	public class Toggle : Selectable
	{
		[SerializeField] bool m_IsOn;
		public Graphic graphic;
		public bool isOn
		{
			get { return m_IsOn; }
			// Unity fades the graphic's alpha and raises onValueChanged; this stub only sets
			// graphic.enabled.
			set { if (m_IsOn == value) return; m_IsOn = value; if (graphic) graphic.enabled = value; }
		}
	}

	public class Slider : Selectable
	{
		[SerializeField] float m_Value;
		public float minValue = 0f;
		public float maxValue = 1f;
		public float value
		{
			get { return m_Value; }
			// Unity also raises onValueChanged here; this stub only clamps.
			set { m_Value = Mathf.Clamp(value, minValue, maxValue); }
		}
	}

	public class InputField : Selectable
	{
		[SerializeField] string m_Text = "";
		public Text textComponent;
		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; if (textComponent) textComponent.text = m_Text; }
		}
	}
}
