/*
 * Plain holder pairing a refreshed captcha's key with its image.
 */
namespace Assets.Scripts.Core.Login
{
    // 刷新验证码的result: captchaData 为base64图片
    public class ResultsCaptcha
    {
        public string captchaKey;
        public string captchaData;
    }
}
