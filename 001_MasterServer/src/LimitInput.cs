/*
 * Caps the InputField on the same object at Maxcontent characters by truncating its text on every
 * value change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
    
    internal class LimitInput : MonoBehaviour
    {
        private InputField _inputfield;
        public int Maxcontent;

        void Start()
        {
            _inputfield = this.GetComponent<InputField>();
            _inputfield.onValueChanged.AddListener(SetContentLength);
        }

        private void SetContentLength(string s)
        {
            // At exactly Maxcontent the text is reassigned unchanged; a 30-character paste with a
            // cap of 20 is cut to its first 20 characters.
            if (_inputfield.text.Length >= Maxcontent)
            {
                _inputfield.text = s.Substring(0, Maxcontent);
            }
        }
    }
