using UnityEngine;

/// <summary>
/// A bullet from ManaGer's pools: it flies along its own up while the game is on and goes back to
/// its pool at the field's edge or at what it hits.
/// </summary>
public class bull : MonoBehaviour
{
    public float _speed = 3f;

    void Update()
    {
        if (ManaGer._isplay)
        {
            transform.Translate(0, _speed * Time.deltaTime, 0);
        }
        // The field's tiles are centred from 0 to 6, 0.24 wide.
        if (transform.position.x < -0.12f || transform.position.x > 6.12f || transform.position.y < -0.12f || transform.position.y > 6.12f)
        {
            BackPool();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        bool isplayer = ManaGer.Instance.bulletplayer.Contains(gameObject);
        switch (other.gameObject.tag)
        {
            case "wall":
                Destroy(other.gameObject);
                BackPool();
                break;
            case "iron":
                BackPool();
                break;
            case "emty":
                if (isplayer)
                {
                    HitEmty(other.gameObject);
                    BackPool();
                }
                break;
            case "player":
                if (!isplayer)
                {
                    // Die itself ignores the hit while the shield is on.
                    Playermuving.Instance.Die();
                    BackPool();
                }
                break;
            case "die":
                ManaGer._isplay = false;
                UImanager.Instance.LostMenu(false);
                BackPool();
                break;
        }
    }

    /// <summary>
    /// Each star is one more hit; at star 0 the enemy dies, dropping its item, and scores 100 to
    /// 400 by its type, as the result screen weighs them.
    /// </summary>
    void HitEmty(GameObject emty)
    {
        Emty _emty = emty.GetComponent<Emty>();
        if (_emty._starenamy > 0)
        {
            _emty._starenamy--;
            emty.GetComponent<Animator>().SetInteger("star", _emty._starenamy);
            return;
        }
        Instantiate(ManaGer.Instance.makeeffct, emty.transform.position, transform.rotation);
        if (_emty._haveitem)
        {
            ManaGer.Instance.GetRandumItem();
        }
        ManaGer.Instance._emtyinsceen.Remove(emty);
        Destroy(emty);
        float score = 100;
        if (emty.name == ManaGer.Instance.emty2.name + "(Clone)")
        {
            score = 200;
        }
        else if (emty.name == ManaGer.Instance.emty3.name + "(Clone)")
        {
            score = 300;
        }
        else if (emty.name == ManaGer.Instance.emty4.name + "(Clone)")
        {
            score = 400;
        }
        Canvatword.Instance.ShowScore(emty.transform, score);
        if (ManaGer.Instance._emtyinsceen.Count == 0 && ManaGer._countemty == 0)
        {
            UImanager.Instance.LostMenu(true);
        }
    }

    void BackPool()
    {
        ManaGer.Instance.ShowEffctgun().transform.position = transform.position;
        ManaGer.Instance.BackPosition(gameObject);
        Playermuving.Instance._countbulls.Remove(gameObject);
        gameObject.SetActive(false);
    }
}
