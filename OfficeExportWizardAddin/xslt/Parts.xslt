<?xml version="1.0"?>
<!-- The templates of the parts, shared by the views that include this file. Each view sets
     $images ('img', 'text' for the description alone, or 'none') and $notes (whether review
     and speaker notes show). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
	xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" exclude-result-prefixes="xsi">
	<xsl:output method="html"/>

	<!-- a page: the title, styles.css and the body given -->
	<xsl:template name="page">
		<xsl:param name="title"/>
		<xsl:param name="body"/>
		<html>
			<head>
				<title><xsl:value-of select="$title"/></title>
				<link rel="stylesheet" type="text/css" href="styles.css"/>
			</head>
			<body><xsl:copy-of select="$body"/></body>
		</html>
	</xsl:template>

	<!-- the page of the slide numbered $slide; $suffix tells which kind of slide page it links to -->
	<xsl:template name="slide-page">
		<xsl:param name="slide"/>
		<xsl:param name="suffix"/>
		<xsl:for-each select="/*/PartList/anyType[@xsi:type = 'Slide' and @SlideNum = $slide]">
			<xsl:call-template name="page">
				<xsl:with-param name="title" select="@SlideTitle"/>
				<xsl:with-param name="body">
					<h1><xsl:apply-templates select="@Style[. != '']"/><xsl:value-of select="@SlideTitle"/></h1>
					<xsl:call-template name="parts"/>
					<p>
						<xsl:for-each select="preceding-sibling::anyType[@xsi:type = 'Slide'][1]">
							<a href="slide{@SlideNum}{$suffix}.html">Previous slide</a><xsl:text> </xsl:text>
						</xsl:for-each>
						<xsl:for-each select="following-sibling::anyType[@xsi:type = 'Slide'][1]">
							<a href="slide{@SlideNum}{$suffix}.html">Next slide</a><xsl:text> </xsl:text>
						</xsl:for-each>
						<a href="contents.html">Contents</a>
					</p>
				</xsl:with-param>
			</xsl:call-template>
		</xsl:for-each>
	</xsl:template>

	<xsl:template name="parts">
		<xsl:apply-templates select="PartList/anyType[$notes or not(@IsReviewNote = 'true' or @IsSpeakerNote = 'true')]"/>
	</xsl:template>

	<xsl:template match="@Style">
		<xsl:attribute name="class"><xsl:value-of select="."/></xsl:attribute>
	</xsl:template>

	<!-- containers with no element of their own -->
	<xsl:template match="anyType">
		<xsl:call-template name="parts"/>
	</xsl:template>

	<!-- a slide in a page of several: its number and title, then its parts -->
	<xsl:template match="anyType[@xsi:type = 'Slide']">
		<div>
			<xsl:apply-templates select="@Style[. != '']"/>
			<h2><xsl:value-of select="concat(@SlideNum, '. ', @SlideTitle)"/></h2>
			<xsl:call-template name="parts"/>
		</div>
	</xsl:template>

	<!-- a sheet in a page of several: its title, then its parts -->
	<xsl:template match="anyType[@xsi:type = 'Sheet']">
		<div>
			<xsl:apply-templates select="@Style[. != '']"/>
			<h2><xsl:value-of select="@SheetTitle"/></h2>
			<xsl:call-template name="parts"/>
		</div>
	</xsl:template>

	<!-- Level 1 to 6 gives h1 to h6; 0 gives h1 and above 6 gives h6 -->
	<xsl:template match="anyType[@xsi:type = 'Heading']">
		<xsl:element name="h{substring('1123456666666', @Level + 1, 1)}">
			<xsl:apply-templates select="@Style[. != '']"/>
			<xsl:call-template name="parts"/>
		</xsl:element>
	</xsl:template>

	<xsl:template match="anyType[@xsi:type = 'Paragraph' or @xsi:type = 'WordArt']">
		<p>
			<xsl:apply-templates select="@Style[. != '']"/>
			<xsl:value-of select="Text"/>
			<xsl:call-template name="parts"/>
		</p>
	</xsl:template>

	<xsl:template match="anyType[@xsi:type = 'TextRange']">
		<xsl:choose>
			<xsl:when test="@Style != ''">
				<span><xsl:apply-templates select="@Style"/><xsl:value-of select="TextRangeContent"/></span>
			</xsl:when>
			<xsl:otherwise><xsl:value-of select="TextRangeContent"/></xsl:otherwise>
		</xsl:choose>
	</xsl:template>

	<xsl:template match="anyType[@xsi:type = 'LinkRange']">
		<a href="{@URL}"><xsl:apply-templates select="@Style[. != '']"/><xsl:value-of select="TextRangeContent"/></a>
	</xsl:template>

	<xsl:template match="anyType[@xsi:type = 'Anchor']">
		<a name="{@Name}"><xsl:apply-templates select="@Style[. != '']"/></a>
	</xsl:template>

	<xsl:template match="anyType[@xsi:type = 'Break']">
		<br/>
	</xsl:template>

	<xsl:template match="anyType[@xsi:type = 'UnOrderedList']">
		<ul><xsl:apply-templates select="@Style[. != '']"/><xsl:call-template name="parts"/></ul>
	</xsl:template>

	<xsl:template match="anyType[@xsi:type = 'OrderedList']">
		<ol><xsl:apply-templates select="@Style[. != '']"/><xsl:call-template name="parts"/></ol>
	</xsl:template>

	<xsl:template match="anyType[@xsi:type = 'ListItem']">
		<li>
			<xsl:if test="../../@xsi:type = 'OrderedList' and @ItemNumber &gt;= 0"><xsl:attribute name="value"><xsl:value-of select="@ItemNumber"/></xsl:attribute></xsl:if>
			<xsl:apply-templates select="@Style[. != '']"/><xsl:call-template name="parts"/>
		</li>
	</xsl:template>

	<xsl:template match="anyType[@xsi:type = 'Table']">
		<table><xsl:apply-templates select="@Style[. != '']"/><xsl:call-template name="parts"/></table>
	</xsl:template>

	<xsl:template match="anyType[@xsi:type = 'TableRow']">
		<tr><xsl:apply-templates select="@Style[. != '']"/><xsl:call-template name="parts"/></tr>
	</xsl:template>

	<xsl:template match="anyType[@xsi:type = 'TableData']">
		<xsl:element name="{substring('tdth', 1 + 2 * (@Header != 'None'), 2)}">
			<xsl:apply-templates select="@Style[. != '']"/>
			<xsl:if test="@RowSpan &gt; 1"><xsl:attribute name="rowspan"><xsl:value-of select="@RowSpan"/></xsl:attribute></xsl:if>
			<xsl:if test="@ColSpan &gt; 1"><xsl:attribute name="colspan"><xsl:value-of select="@ColSpan"/></xsl:attribute></xsl:if>
			<xsl:call-template name="parts"/>
		</xsl:element>
	</xsl:template>

	<!-- pictures: an img whose alt is the description, empty for a decorative one; an informative
	     picture links to its own page, which holds the long description -->
	<xsl:template match="anyType[@xsi:type = 'Image' or @xsi:type = 'ImageWithShortDescription' or @xsi:type = 'InformativeImage' or @xsi:type = 'DecorativeImage']">
		<xsl:variable name="shown">
			<xsl:choose>
				<xsl:when test="$images = 'img'">
					<img src="{translate(PathName, '\', '/')}" alt="{Description[not(../@xsi:type = 'DecorativeImage')]}"><xsl:apply-templates select="@Style[. != '']"/></img>
				</xsl:when>
				<xsl:when test="$images = 'text'">
					<span><xsl:apply-templates select="@Style[. != '']"/><xsl:value-of select="Description"/></span>
				</xsl:when>
			</xsl:choose>
		</xsl:variable>
		<xsl:choose>
			<xsl:when test="@xsi:type = 'InformativeImage' and $images != 'none'">
				<a href="image{Serial}.html"><xsl:copy-of select="$shown"/></a>
			</xsl:when>
			<xsl:otherwise><xsl:copy-of select="$shown"/></xsl:otherwise>
		</xsl:choose>
	</xsl:template>

	<!-- a chart as its data table: a row of categories, then a row for each series -->
	<xsl:template match="anyType[@xsi:type = 'Chart']">
		<table summary="{@Summary}">
			<xsl:apply-templates select="@Style[. != '']"/>
			<caption><xsl:value-of select="Caption"/></caption>
			<tr>
				<td></td>
				<xsl:apply-templates select="Categories/DataItem"/>
			</tr>
			<xsl:for-each select="Serieses/Series">
				<tr><xsl:apply-templates select="Label"/><xsl:apply-templates select="DataItems/DataItem"/></tr>
			</xsl:for-each>
		</table>
	</xsl:template>

	<xsl:template match="DataItem | Label">
		<xsl:element name="{substring('tdth', 1 + 2 * (@IsHeader = 'true'), 2)}">
			<xsl:choose>
				<xsl:when test="@IsHeader = 'true'"><xsl:copy-of select="@id"/></xsl:when>
				<xsl:otherwise><xsl:attribute name="headers"><xsl:value-of select="normalize-space(@headers)"/></xsl:attribute></xsl:otherwise>
			</xsl:choose>
			<xsl:copy-of select="@abbr[. != '']"/>
			<xsl:value-of select="Content"/>
		</xsl:element>
	</xsl:template>
</xsl:stylesheet>
