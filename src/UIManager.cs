/*
 * Toggles the menu with the Cancel button and, each time it opens, fills its texts with the jump
 * and fall counts read from GameStatus.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIManager : MonoBehaviour
{
    private GameStatus gameStatus;
    [SerializeField] private GameObject Menu;
    [SerializeField] private TextMeshProUGUI jumpsText;
    [SerializeField] private TextMeshProUGUI fallsText;

    void Start()
    {
        gameStatus = FindObjectOfType<GameStatus>();
    }

    void Update()
    {
        if (Input.GetButtonDown("Cancel"))
        {
            Debug.Log("Escape key pressed");
            ToggleUI(Menu);
        }
    }

    void ToggleUI(GameObject ui)
    {
        if (ui.gameObject.activeSelf == true)
        {
            ui.gameObject.SetActive(false);
        }
        else
        {
            // The stats refresh only when the menu opens, so the counts stay fixed while it is
            // visible.
            UpdateStatsText();
            ui.gameObject.SetActive(true);
        }
    }

    void UpdateStatsText()
    {
        jumpsText.text = gameStatus.jumps + " Jumps";
        fallsText.text = gameStatus.falls + " Falls";
    }
}
