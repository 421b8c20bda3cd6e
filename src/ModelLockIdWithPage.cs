// LOAD_CARD_BY_NUM body: the lock id of the request and the page to load
public class ModelLockIdWithPage
{
    public int LockId;
    public int Page;

    public ModelLockIdWithPage(int lockId, int page)
    {
        LockId = lockId;
        Page = page;
    }
}
