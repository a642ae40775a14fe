/*
 * Colours one day cell of a sign-in grid: white when its signNum is at or below the SignIn_ count,
 * and grey otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
public class SignInImage : MonoBehaviour
{
    SignIn_ signIn;
    public int signNum;
    public Text signNumText;
    void Start()
    {
        // The SignIn_ component must sit two levels up; signInSprite repeats this check so SignIn_
        // can refresh the cell after a claim.
        signIn = transform.parent.parent.GetComponent<SignIn_>();

        signNumText.text = signNum.ToString();
        if (signNum <= signIn.signNum)
        {
            GetComponent<Image>().color = Color.white;
        }
        else
        {
            GetComponent<Image>().color = new Color(0.7f, 0.7f, 0.7f);
        }
    }

    public void signInSprite()
    {
       

        if (signNum <= signIn.signNum)
        {
            GetComponent<Image>().color = Color.white;
        }
        else
        {
            GetComponent<Image>().color = new Color(0.7f, 0.7f, 0.7f);
        }
    }

    void Update()
    {

    }
}
