/// <summary>
/// Tutorial pointer arrow animation variants and the kinds of pointer marker.
/// </summary>
public enum TutorialArrowAnim
{
    arrowAnimDefault,
    arrowAnimHorizontal,
    arrowAnim2,
}

public enum TutorialArrowType
{
    arrow,
    buttonBorder
}
