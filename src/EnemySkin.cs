/*
 * Gives each enemy a random look whenever it is enabled. One random index picks matching materials
 * for body, goggles, both helmet parts, hood and the props texture, and a second picks the head. A
 * coin flip then shows or hides every extra skins object together.
 */
using UnityEngine;

public class EnemySkin : MonoBehaviour
{
    public SkinnedMeshRenderer body;
    public Material[] bodyMats;

    public SkinnedMeshRenderer googles;
    public Material[] googlesMats;

    public SkinnedMeshRenderer head;
    public Material[] headMats;

    public SkinnedMeshRenderer helmetBottom;
    public SkinnedMeshRenderer helmetTop;
    public Material[] helmetMats;

    public SkinnedMeshRenderer hood;
    public Material[] hoodMats;

    public SkinnedMeshRenderer props;
    public Texture[] propsText;

    public GameObject[] skins;

    bool shoudChange = false;
    private int valueForMat;
    private int valueForHead;

    void OnEnable()
    {
        ChangeMats();

        if (Random.Range(0, 2) == 1)
        {
            shoudChange = true;
        }
        else
        {
            shoudChange = false;
        }

        ChangeClothes(shoudChange);
    }

    void ChangeClothes(bool value)
    {
        foreach (GameObject g in skins)
        {
            g.SetActive(value);
        }
    }

    void ChangeMats()
    {
        // The shared index comes from bodyMats, so the googles, helmet, hood and props arrays need
        // at least as many entries, and props needs a second material slot.
        valueForMat = Random.Range(0, bodyMats.Length);
        valueForHead = Random.Range(0, headMats.Length);

        body.material = bodyMats[valueForMat];
        googles.material = googlesMats[valueForMat];
        head.material = headMats[valueForHead];
        helmetBottom.material = helmetMats[valueForMat];
        helmetTop.material = helmetMats[valueForMat];
        hood.material = hoodMats[valueForMat];
        props.materials[1].mainTexture = propsText[valueForMat];
    }
}
