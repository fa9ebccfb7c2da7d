/*
 * Runs the memory card game. Start deals two tokens per pair id in a square grid, sizes and
 * centres the camera, and starts the Pd music. Tokens call TurnCard, which records face ids in the
 * two-slot visibleFaces array and checks for a match. A match marks the pair; a miss schedules
 * every unmatched card to flip back after a delay. The static inAnimation flag is set during each
 * delay, and once every token is matched a text object is shown and a scene loads three seconds
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameControl : MonoBehaviour
{
    public LibPdInstance pdPatch;

    public static System.Random rnd = new System.Random();

    public int numberOfMatches = 4;
    public float spaceBetween = 4f;

    /// <summary>
    /// Static so other scripts can read it; it is true while ExecuteAfterTime is waiting.
    /// </summary>
    public static bool inAnimation;

    List<MainToken> activeTokens = new List<MainToken>();

    public GameObject text;

    [SerializeField]
    MainToken token;

    /// <summary>
    /// Face ids of the two upturned cards; -1 and -2 mark empty slots and differ from each other,
    /// so two empty slots never compare equal in CheckMatch.
    /// </summary>
    private int[] visibleFaces = { -1, -2 };

    private int matches = 0;
    public int shuffleNum;

    public GameObject[] treeSprites;
    public GameObject[] hartSprites;
    public GameObject[] crowSprites;

    void Start()
    {
        // Replaces the Inspector value with the pair count chosen in the difficulty menu.
        numberOfMatches = DifficultySet.difficulty;
	    SoundStart();

        List<int> ids = new List<int>();
        // Each id from 0 to numberOfMatches - 1 is added twice, one per card of the pair; with 8
        // pairs the list holds 16 ids.
        for (int i = 0; i < 2; i++)
        {
            for (int tokenIndex = 0; tokenIndex < numberOfMatches; tokenIndex++)
            {
                ids.Add(tokenIndex);
            }
        }
        text.SetActive(false);

        //encontra o numero de colunas
        int numberOfColumns = Mathf.CeilToInt(Mathf.Sqrt(numberOfMatches * 2));
        float topMargin = 0f;
        float sideMargin = 0f;
        Vector3 vector = new Vector3(0, 0, 0);
        float newX = sideMargin;

        // The view grows by 2 units per column beyond two: 4 columns (8 pairs) give size 9, and 6
        // columns (18 pairs) give 13.
        Camera.main.orthographicSize = 5f + ((numberOfColumns - 2) * 2f);

        //cria uma tela com tokens de acordo com o numero de colunas
        for (int column = 0; column < numberOfColumns; column++)
        {
            for (int row = 0; row < numberOfColumns; row++)
            {
                // Runs for every cell, including those left empty once ids run out, so the sums
                // match the cell count used for centring.
                vector.x += sideMargin;
                vector.y += topMargin;
                
                if (ids.Count > 0)
                {
                    // A random remaining id is dealt and then removed, so each pair id is placed
                    // exactly twice in shuffled order.
                    shuffleNum = Random.Range(0, ids.Count);
                    Debug.Log(ids.Count);
                    MainToken newtoken = Instantiate(token, new Vector3(sideMargin, topMargin, 0), Quaternion.identity);
                    newtoken.Set(this, ids[shuffleNum]);
                    ids.RemoveAt(shuffleNum);
                    activeTokens.Add(newtoken);
                    // The next token in the row goes spaceBetween to the right; after each row x
                    // returns to newX and y drops by spaceBetween.
                    sideMargin = sideMargin + spaceBetween;
                }
            }
            topMargin = topMargin - spaceBetween;
            sideMargin = newX;
        }
        //define a posicao da camera
        int numberOfCells = numberOfColumns * numberOfColumns;
        // vector sums the margins of every grid cell, so this division centres the camera on the grid.
        vector.x = vector.x / numberOfCells;
        vector.y = vector.y / numberOfCells;
        // Puts the camera 10 units off the token plane at z 0.
        vector.z = -10.0f;

        Camera.main.transform.position = vector;
    }

    private void SoundStart()
    {
        // Sets Pd music volume, turns gameplay music on, and reports zero pairs made out of
        // numberOfMatches.
        pdPatch.SendFloat("master_volume_music", 0.6f);
        pdPatch.SendFloat("gameplay_music", 1);
        pdPatch.SendFloat("pares_feitos", 0);
        pdPatch.SendFloat("total_de_pares", numberOfMatches);
    }

    //funcao que verifica se as duas cartas estao viradas para cima
    public bool TwoCardsUp()
    {
        bool value = false;
        // Both slots are non-negative only when real face ids have replaced both empty markers.
        if (visibleFaces[0] >= 0 && visibleFaces[1] >= 0)
        {
            value = true;
        }
        return value;
    }

    //adiciona o indice da carta virada para cima
    public void AddVisibleFace(int index)
    {
        // Fills the first empty slot; a call while both slots are full is ignored.
        if (visibleFaces[0] == -1) {
            //audio card 1 just opened
            pdPatch.SendBang("card-1");
            visibleFaces[0] = index;
        }
        else if (visibleFaces[1] == -2)
        {
            visibleFaces[1] = index;
        }
    }

    //remove o face index da carta virada para cima
    public void RemoveVisibleFace(int index)
    {
        // Clears whichever slot holds the id back to its own marker; if both slots hold it, only
        // the first is cleared.
        if (visibleFaces[0] == index)
        {
            visibleFaces[0] = -1;
        }
        else if (visibleFaces[1] == index)
        {
            visibleFaces[1] = -2;
        }
    }

    //função que verifica se as duas cartas desviradas sao iguais
    public bool CheckMatch()
    {
        bool value = false;
        // Equal slots mean both upturned cards share a face id; the differing markers keep a
        // half-filled pair from counting as a match.
        if (visibleFaces[0] == visibleFaces[1])
        {
            // Called before the increment, so the first pair made reveals element 0 and the Nth
            // pair element N - 1.
            Difficulty(numberOfMatches, matches);
            matches++;
            pdPatch.SendFloat("pares_feitos", matches);
            //audio it is a match
            pdPatch.SendBang("card-2-correct");
            // Marks both tokens of the pair, so TurnCardsDown leaves them face up and GameOver
            // counts them.
            foreach (MainToken token in activeTokens)
            {
                if (token.faceIndex == visibleFaces[0])
                {
                    token.matched = true;
                }
            }
            visibleFaces[0] = -1;
            visibleFaces[1] = -2;
            value = true;
        }
        else
        {
            // Only a full mismatching pair plays the miss sound and schedules the flip; with one
            // card up nothing happens.
            if(TwoCardsUp()){
            //audio de acerto incorreto
            pdPatch.SendBang("card-2-incorrect");
            StartCoroutine(ExecuteAfterTime(1f, false));
            // The slots are emptied at once, while the cards themselves stay face up until the
            // coroutine runs.
            visibleFaces[0] = -1;
            visibleFaces[1] = -2;
            }
        }
        return value;
    }

    //desvira todas as cartas que nao deram match
    public void TurnCardsDown()
    {
        foreach (MainToken token in activeTokens)
        {
            if (token.matched == false)
            {
                // Only unmatched cards that are face up are turned back.
                if (token.spriteRenderer.sprite != token.back)
                {
                    token.spriteRenderer.sprite = token.back;
                }
            }
        }
    }

    //espera o tempo estabelecido para executar a funcao 
    public IEnumerator ExecuteAfterTime(float time, bool EndGame)
    {
        inAnimation = true;
        yield return new WaitForSeconds(time);
        inAnimation = false;
        // true loads build index 5; false flips the unmatched cards back down.
        if (EndGame == true)
        {
            //script end game
            SceneManager.LoadScene(5);
        }
        else
        {
            TurnCardsDown();
        }
    }

    public void GameOver()
    {
        // Starts true and is cleared by any unmatched token, so the game ends only once every
        // token is matched.
        bool match = true;

        foreach (MainToken token in activeTokens)
        {
            if (token.matched == false)
            {
                match = false;
            }
        }
        if (match == true)
        {
            text.SetActive(true);
            StartCoroutine(ExecuteAfterTime(3, true));
        }
    }

    public void TurnCard(MainToken token)
    {
        // A face-down token is turned up and scored; a face-up one is turned back down and its
        // slot freed.
        if (token.spriteRenderer.sprite == token.back)
        {
            token.spriteRenderer.sprite = token.faces[token.faceIndex];
            AddVisibleFace(token.faceIndex);

            
            // For the first card of a pair, or a mismatch, this is false; on a match CheckMatch
            // has already marked both tokens.
            token.matched = CheckMatch();

            // Checked after every upturn, so the final match starts the end-of-game delay.
            GameOver();
        }
        else
        {
            token.spriteRenderer.sprite = token.back;
            RemoveVisibleFace(token.faceIndex);
        }
    }

    public void Difficulty(int numMat, int Matches){
        // 18 pairs light one tree sprite per pair made, 8 pairs light one hart and one crow
        // sprite; indexes reach numMat - 1, so each array needs numMat elements.
        if(numMat == 18){
            treeSprites[Matches].SetActive(true);
        }
        if(numMat == 8){
            hartSprites[Matches].SetActive(true);
            crowSprites[Matches].SetActive(true);
        }
    }
}
