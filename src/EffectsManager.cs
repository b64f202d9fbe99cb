using UnityEngine;

public class EffectsManager : MonoBehaviour
{
    private const float EFFECT_LIFETIME = 1;

    static EffectsManager instance;

    public GameObject blood;
    public GameObject slash;

    void Awake()
    {
        instance = this;
    }

    public static void Blood(Vector3 position, Transform parent)
    {
        GameObject effect = Instantiate(instance.blood, position, Quaternion.identity);
        effect.transform.parent = parent;
        Destroy(effect, EFFECT_LIFETIME);
    }

    public static void Slash(Vector3 position, Quaternion rotation)
    {
        Destroy(Instantiate(instance.slash, position, rotation), EFFECT_LIFETIME);
    }
}
