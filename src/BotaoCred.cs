/*
 * Loads the scene named Menu when Voltar is invoked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BotaoCred : MonoBehaviour
{
    public void Voltar() {
        SceneManager.LoadScene("Menu");
    }
}
