/*
 * Plain record of a saved entry: an index, a user name and a date that defaults to a fixed value.
 */
using System;

public class SaveItem
{
	public	int	indexName;
	public string userName;
	
	public DateTime date;

	public SaveItem()
	{
		date = new DateTime(2000,1,1);
	}
	
	public SaveItem(int indexName, string userName, DateTime date)
	{
		this.indexName = indexName;
		this.userName = userName;		
		this.date = date;
	}
}
