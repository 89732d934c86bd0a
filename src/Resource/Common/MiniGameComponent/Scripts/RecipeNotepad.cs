/*
 * Serializable recipe notepad data: a list wrapper, per-recipe models whose selection and use
 * flags MiniGameRecipeItem reads and toggles, and event args that carry recipe IDs.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class CountryRecipe
{
    public List<CountryRecipeDataModel> CountryRecipeList;
}

[Serializable]
public class CountryRecipeDataModel
{
    public string RecipeID;
    public string RecipeName;
    public string CountryID;
    public bool IsSelect;
    public bool InUse;
    public bool CanSelect = true;
    public bool IsOwend = true;
}

[Serializable]
public class RecipeNotepadChangeEventArgs : EventArgs
{
    public List<string> RecipeIDList;
}
