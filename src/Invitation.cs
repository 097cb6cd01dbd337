#if UNITY_IOS

using AOT;


public class Invitation
{
    public Invitation() { }
}
#endif
