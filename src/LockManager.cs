// Each card-list load gets a new id; only the latest id's reply is used.
public class LockManager
{
    static LockManager _instance;
    public static LockManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LockManager();
            }
            return _instance;
        }
    }

    private int loadCardListLockId;

    public int GenNextLoadCardListLockId()
    {
        return ++loadCardListLockId;
    }

    public bool CheckNextLoadCardListValid(int lockId)
    {
        return lockId == loadCardListLockId;
    }
}
