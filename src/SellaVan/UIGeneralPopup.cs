using UnityEngine;
using UnityEngine.UI;

namespace SellaVan.UI
{
    /// <summary>
    /// A popup with a title, a content text, a positive and a negative button. Either button hides
    /// the popup and then runs its action, when one is set.
    /// </summary>
    public class UIGeneralPopup : MonoBehaviour
    {
        public Text TitleText;
        public Text ContentText;
        public Text PositiveButtonText;
        public Button PositiveButton;
        public Button NegativeButton;

        public System.Action OnPositiveAction;
        public System.Action OnNegativeAction;

        void Awake()
        {
            PositiveButton.onClick.AddListener(OnPositiveClicked);
            NegativeButton.onClick.AddListener(OnNegativeClicked);
        }

        public void Show(string title, string content, string positiveButtonText)
        {
            TitleText.text = title;
            ContentText.text = content;
            PositiveButtonText.text = positiveButtonText;
            gameObject.SetActive(true);
        }

        void OnPositiveClicked()
        {
            gameObject.SetActive(false);
            if (OnPositiveAction != null)
                OnPositiveAction();
        }

        void OnNegativeClicked()
        {
            gameObject.SetActive(false);
            if (OnNegativeAction != null)
                OnNegativeAction();
        }
    }
}
