using System;
using UnityEngine;

namespace YTapping
{
    /// <summary>
    /// Owns the VR keyboard (the "UI/Keyboard" view) and the text input that its keys type into.
    /// The keyboard's function key raises OnKeyFunction.
    /// </summary>
    public class YKeyManager : SingletonMono<YKeyManager>
    {
        public event Action OnKeyFunction;
        public YKeyboard keyboard;

        internal YTextInput activeInput;

        void Awake()
        {
            GameObject go = Instantiate(ResManager.Load("UI/Keyboard") as GameObject);
            go.name = "Keyboard";
            keyboard = go.GetComponent<YKeyboard>();
            keyboard.Hide();
        }

        internal void KeyFunction()
        {
            if (OnKeyFunction != null)
            {
                OnKeyFunction();
            }
        }
    }
}
