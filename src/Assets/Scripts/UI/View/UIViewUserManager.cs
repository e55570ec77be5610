/// <summary>
/// Empty view type that adds no members to UIViewBase.
/// </summary>
public class UIViewUserManager : UIViewBase {

    
}
