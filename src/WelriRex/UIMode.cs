namespace WelriRex
{
    public enum UIMode
    {
        HideOther,  // 隐藏下面的页面
        NeedBack,   // 盖在上面, 下面的页面保持显示
        NoNeedBack  // 不入栈, 不收返回和输入
    }
}
