/*
 * Response that adds no fields to the inherited status fields.
 */
using UnityEngine;

public class Response_RankingBestUpdate2 : Response_BanInfo {

}
