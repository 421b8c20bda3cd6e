/*
 * Holds a list of preview strings and an integer sectiontime value.
 */
using System.Collections.Generic;

public class ResultsVideoPreviews
{
    public int sectiontime;
    public List<string> previews;
}
