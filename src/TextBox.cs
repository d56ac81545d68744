/*
 * Bundles a UI Text with prefix and suffix strings, serializable by Unity.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TextBox {

  public Text textbox;
  public string prefix;
  public string suffix;

}
